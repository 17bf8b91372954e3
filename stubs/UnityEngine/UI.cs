// Stand-in for Unity's UI (UnityEngine.UI, .EventSystems, .Events): the parts keep their state, a
// Button invokes onClick when it is interactable, a ScrollRect moves its content with a drag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private List<UnityAction> _Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { _Calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in _Calls.ToList()) call(); }

		/// <summary>What Instantiate copies: the listeners set up beforehand.</summary>
		internal UnityEvent Clone()
		{
			var e = (UnityEvent)MemberwiseClone();
			e._Calls = new List<UnityAction>(_Calls);
			return e;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerEnter { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Text : Behaviour
	{
		public string text { get; set; }
		public int fontSize { get; set; } = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Button : Behaviour, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public bool interactable { get; set; } = true;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && gameObject.activeInHierarchy && enabled) onClick.Invoke();
		}
	}

	public class Slider : Behaviour
	{
		private float _Value;
		/// <summary>
		/// The value is clamped to 0..1, where Unity clamps it to minValue..maxValue.
		/// </summary>
		public float value { get { return _Value; } set { _Value = Mathf.Clamp01(value); } }
	}

	public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		private bool _Dragging;

		public virtual void OnBeginDrag(PointerEventData eventData) { _Dragging = true; }

		/// <summary>While dragged, the content follows the finger up and down.</summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			// Content moves only vertically by the raw delta, with none of Unity's elasticity,
			// inertia or axis settings.
			if (_Dragging && content != null) content.localPosition += new Vector3(0, eventData.delta.y, 0);
		}

		public virtual void OnEndDrag(PointerEventData eventData) { _Dragging = false; }
	}
}
