/*
 * Zooms the orthographic camera with a two-finger pinch and pans it as the pinch midpoint moves.
 * Each frame a small state machine switches between UP and PINCH based on the touch count. While
 * in PINCH, the size is divided by the ratio of the finger spacing to last frame's spacing and
 * then clamped, and the position is corrected and clamped using CameraMove's static helpers.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    private enum PINCH_STATUS
    {
        NONE = -1,
        UP,
        PINCH,
    }

    /// <summary>
    /// Defaults to 0, which is UP, so no explicit start state is needed.
    /// </summary>
    private PINCH_STATUS _PinchStatus;
    private float _PinchLength;
    /// <summary>
    /// World-space midpoint of the fingers when the pinch began; it is not updated during the
    /// pinch.
    /// </summary>
    private Vector2 _CenterPos;

    private Camera _Camera;

    /// <summary>
    /// Pending transition written by the first switch; NONE means no change.
    /// </summary>
    private PINCH_STATUS _PinchStatusNext = PINCH_STATUS.NONE;

    private void Start()
    {
        _Camera = GetComponent<Camera>();
    }

    private void Update()
    {
        if (Singleton<TutorialManager>.Instance.IsTutorial) return;

        if
        (
            Singleton<UIManager>.Instance.IsPopup ||
            Singleton<UIManager>.Instance.IsButtonControl ||
            !Singleton<GameManager>.Instance.IsLoaded
        )
        {
            return;
        }
        switch (_PinchStatus)
        {
            case PINCH_STATUS.UP:
                if (Input.touchCount > 1)
                {
                    // ピンチ開始
                    Touch t0 = Input.GetTouch(0);
                    Touch t1 = Input.GetTouch(1);

                    // 指の距離を取得
                    _PinchLength = Vector2.Distance(t0.position, t1.position);
                    _CenterPos = (t0.position + t1.position) * 0.5f;
                    _CenterPos = convertCenter(_CenterPos);

                    _PinchStatusNext = PINCH_STATUS.PINCH;
                }
                break;

            case PINCH_STATUS.PINCH:
                if (Input.touchCount < 2)
                {
                    _PinchStatusNext = PINCH_STATUS.UP;
                }
                break;
        }

        // Applying the change before the second switch lets the start frame run a zoom step too;
        // there length equals _PinchLength, so the ratio is 1 and the size is unchanged.
        while (_PinchStatusNext != PINCH_STATUS.NONE)
        {
            _PinchStatus = _PinchStatusNext;
            _PinchStatusNext = PINCH_STATUS.NONE;
        }

        switch (_PinchStatus)
        {
            case PINCH_STATUS.PINCH:
                {
                    // 指の本数が2本以上でズーム処理!

                    // 指の開き具合（距離）を計算
                    float length = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                    // 前回の指の情報から開き具合がどれくらい変わったか？を計算
                    float sa = length / _PinchLength;

                    // カメラの視野角を設定　※値が小さいほどズーム
                    float size = _Camera.orthographicSize;
                    // Example: fingers spreading from 100 to 125 pixels give sa 1.25, turning size
                    // 5 into 4; pinching inward grows the size.
                    _Camera.orthographicSize /= sa;
                    _Camera.orthographicSize = CameraMove.ClampOrthographicSize(_Camera.orthographicSize);

                    // 前回の開き具合
                    _PinchLength = length;

                    // Pans only when the clamp left a changed size, so a pinch held at a size
                    // limit does not move the camera.
                    if(size != _Camera.orthographicSize)
                    {
                        Vector2 pos = (Input.GetTouch(0).position + Input.GetTouch(1).position) * 0.5f;
                        pos = convertCenter(pos);

                        // Distance from the start midpoint to the current midpoint in world space,
                        // measured after the resize; the camera moves by its negative.
                        pos -= _CenterPos;
                        Vector3 v = new Vector3(pos.x, pos.y, 0);
                        _Camera.transform.position += -v;

                        _Camera.transform.localPosition = CameraMove.ClampPos(_Camera.transform.localPosition, _Camera.orthographicSize);
                    }
                }
                break;
        }
    }

    private Vector2 convertCenter(Vector2 po)
    {
        // With an orthographic camera the x and y of the world point do not depend on the depth,
        // so screen z 0 is enough here.
        Vector3 screen_to_world = _Camera.ScreenToWorldPoint(new Vector3(po.x, po.y, 0));

        return new Vector2(screen_to_world.x, screen_to_world.y);
    }
}
