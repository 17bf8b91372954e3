/*
 * Lets a short drag on a scroll view still click a button: the drag start remembers the nearest
 * Button object, the path length is summed, and at the end a drag under 40 units that ends on that
 * same button clicks it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomScrollView : ScrollRect
{
	private static readonly float _EnableRange = 40f;
	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);
		_TapGO = GetButtonObject(eventData.pointerPress);
		_Distance = 0f;
		_Pos = eventData.position;
	}
	public override void OnDrag(PointerEventData eventData)
	{
		base.OnDrag(eventData);
		// Summing segments counts back-and-forth motion, not just net displacement.
		_Distance += Vector2.Distance(eventData.position, _Pos);
		_Pos = eventData.position;
	}
	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);
		if (_Distance < _EnableRange)
		{
			GameObject go = GetButtonObject(eventData.pointerEnter);
			if (go != null && go == _TapGO)
			{
				Button button = go.GetComponent<Button>();
				if (button != null)
				{
					button.OnPointerClick(eventData);
				}
			}

		}
	}
	/// <summary>
	/// Walks up the parents to the first object with a Button, or null.
	/// </summary>
	private GameObject GetButtonObject(GameObject go)
	{
		if (go == null) { return null; }
		if (go.GetComponent<Button>() != null) { return go; }
		if (go.transform.parent == null) { return null; }
		return GetButtonObject(go.transform.parent.gameObject);
	}

	private GameObject _TapGO;
	private float _Distance;
	private Vector2 _Pos;
}
