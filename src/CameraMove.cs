/*
 * Pans an orthographic camera with a one-finger drag and keeps its position and size within
 * bounds. OnGUI reads input events and sets the drag flags. On the frame a drag begins, Update
 * stores the camera and mouse positions, and while the drag lasts it moves the camera by the mouse
 * offset, scaled to the zoom level. CameraZoom also uses the static clamps.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	private Camera _Camera;
	
	/// <summary>
	/// Camera position and mouse position captured when a drag starts; each frame's pan is measured
	/// from this pair, not from the previous frame.
	/// </summary>
	private Vector3 _PosDown;
	private Vector3 _PosMouse;
	
	/// <summary>
	/// _IsDraggingOld holds last frame's _IsDragging so Update can spot the false-to-true edge;
	/// _IsDragged stays set until the finger lifts, so that release is not taken as a tap;
	/// _IsDisableArea blocks panning for a press that began on blocked UI.
	/// </summary>
	private bool _IsDraggingOld;
	private bool _IsDragging;
	private bool _IsDragged;
	private bool _IsDisableArea;
	
	/// <summary>
	/// Position bounds at the smallest size; as the size grows they shrink linearly toward x 0 and
	/// y _MaxSizeY, see ClampPos.
	/// </summary>
	private static readonly float _MinX = -4.0f;
	private static readonly float _MinY = -3.0f;
	private static readonly float _MaxX = 4.0f;
	private static readonly float _MaxY = 2.5f;
	
	private static readonly float _MaxSizeY = -0.5f;

	private static readonly float _MinSize = 3.5f;
	private static readonly float _MaxSize = 7.0f;
	
	/// <summary>
	/// Pan factor at the smallest and largest size, so a zoomed-out view moves further per pixel of
	/// drag.
	/// </summary>
	private static readonly float _MinMoveSpeed = 0.0065f;
	private static readonly float _MaxMoveSpeed = 0.01f;
	
	private void Start()
	{
		_Camera = GetComponent<Camera>();
	}
	
	private void Update()
	{
		// Only the rising edge recaptures; recapturing every frame would keep the offset near
		// zero.
		if (_IsDraggingOld != _IsDragging && _IsDragging)
		{
			_PosDown = transform.localPosition;
			_PosMouse = Input.mousePosition;
		}
		
		_IsDraggingOld = _IsDragging;
		
		if (_IsDragging)
		{
			// カメラサイズから移動する速さを補間して求める
			float s = Mathf.InverseLerp(_MinSize, _MaxSize, _Camera.orthographicSize);
			
			float screen_scale = Resolution.width / Define.BASE_SCREEN_WIDTH;
			
			// Example: size 5.25 gives s 0.5 and a factor of 0.00825 times screen_scale.
			float speed = Mathf.Lerp(_MinMoveSpeed * screen_scale, _MaxMoveSpeed * screen_scale, s);
			
			// Start minus current mouse, so dragging right moves the camera left and the scene
			// follows the finger.
			Vector3 pos = _PosDown + (_PosMouse - Input.mousePosition) * speed;
			
			transform.localPosition = ClampPos(pos, _Camera.orthographicSize);
		}
	}
	
	/// <summary>
	/// OnGUI can run several times a frame, once per event; Update reads the flags set here on the
	/// next frame.
	/// </summary>
	private void OnGUI()
	{
		if (Singleton<TutorialManager>.Instance.IsTutorial)	return;
		
		if
		(
			Singleton<UIManager>.Instance.IsPopup ||
			Singleton<UIManager>.Instance.IsButtonControl ||
			!Singleton<GameManager>.Instance.IsLoaded
		)
		{
			// Clearing both flags means a popup or loading state cancels any drag in progress.
			_IsDragging = false;
			_IsDragged = false;
			return;
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();

			// A press that starts on the panel UI, or on a tap dummy while a panel is selected,
			// blocks camera panning until the button is released.
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, (int)Define.Layout.PanelUI))
			{
				_IsDisableArea = true;
			}
			else if
			(
				Physics.Raycast(ray, out hit, Mathf.Infinity, (int)Define.Layout.TapDummy) &&
				Singleton<PanelManager>.Instance.IsSelecting
			)
			{
				_IsDisableArea = true;
			}
			
			// The press event itself never starts a drag or a tap.
			return;
		}
		else if(Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, (int)Define.Layout.PanelArea))
			{
				if(!_IsDisableArea)	
				{
					Singleton<PanelManager>.Instance.IsControlCamera = true;
				}
			}
			
			if (_IsDisableArea)	return;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// Release ends the block so the next press is judged afresh, and execution falls
			// through so this MouseUp can still register a tap.
			_IsDisableArea = false;
		}
		
		// Input.touchCount counts touches only, so this handling needs a touch screen.
		if (Input.touchCount == 1)
		{
			if (Event.current.type == EventType.MouseDrag)
			{
				_IsDragging = true;
				_IsDragged = true;
			}
			else
			{
				_IsDragging = false;
				
				if(Event.current.type == EventType.MouseUp)
				{
					if (!_IsDragged)
					{
						// A release with no drag since the press counts as a tap.
						Tap(Input.mousePosition);
					}
					else
					{
						_IsDragged = false;
					}
				}
			}
		}
		else if (Input.touchCount == 2)
		{
			// A second finger hands control to pinch zoom and cancels the drag.
			_IsDragging = false;
			_IsDragged = false;
		}
	}
	
	private void Tap(Vector3 pos)
	{
	}
	
	/// <summary>
	/// Example: size 5.25 gives s 0.5, x in [-2, 2] and y in [-1.75, 1.0]; at size 7 the position
	/// is pinned to (0, -0.5). InverseLerp clamps s to 0..1, so sizes outside the range use the
	/// edge bounds.
	/// </summary>
	public static Vector3 ClampPos(Vector3 pos, float size)
	{
		// サイズから補間で求める
		float s = Mathf.InverseLerp(_MinSize, _MaxSize, size);
		float max_x = Mathf.Lerp(_MaxX, 0.0f, s);
		float min_x = Mathf.Lerp(_MinX, 0.0f, s);
		float max_y = Mathf.Lerp(_MaxY, _MaxSizeY, s);
		float min_y = Mathf.Lerp(_MinY, _MaxSizeY, s);
		pos.x = Mathf.Clamp(pos.x, min_x, max_x);
		pos.y = Mathf.Clamp(pos.y, min_y, max_y);
		pos.z = 0.0f;
		
		return pos;
	}
	
	public static float ClampOrthographicSize(float size)
	{
		return Mathf.Clamp(size, _MinSize, _MaxSize);
	}
}
