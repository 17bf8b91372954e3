/*
 * Relays the EventSystem's pointer and drag callbacks on this object to seven UnityEvents that are
 * set up in the Inspector, one event per callback. The PointerEventData argument is dropped, so
 * listeners learn only that the event happened, not where. Each method calls Invoke directly, so
 * each event field must be assigned. OnDrag fires on every drag movement, not once per drag.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class GUIEvent : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler {
    public UnityEvent eventBeginDrag;
    public UnityEvent eventDrag;
    public UnityEvent eventEndDrag;
    public UnityEvent eventPointerEnter;
    public UnityEvent eventPointerExit;
    public UnityEvent eventPointerDown;
    public UnityEvent eventPointerUp;

    public void OnBeginDrag(PointerEventData ped) {
        eventBeginDrag.Invoke();
    }
    public void OnDrag(PointerEventData ped) {
        eventDrag.Invoke();
    }
    public void OnEndDrag(PointerEventData ped) {
        eventEndDrag.Invoke();
    }
    public void OnPointerEnter(PointerEventData ped) {
        eventPointerEnter.Invoke();
    }
    public void OnPointerExit(PointerEventData ped) {
        eventPointerExit.Invoke();
    }
    public void OnPointerDown(PointerEventData ped) {
        eventPointerDown.Invoke();
    }
    public void OnPointerUp(PointerEventData ped) {
        eventPointerUp.Invoke();
    }
}
