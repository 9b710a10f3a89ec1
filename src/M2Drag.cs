/*
 * Forwards pointer down, pointer up and drag-end events from this draggable element to its
 * Mission2, which decides what each gesture means; OnEndDrag replaces DragBase's version without
 * calling it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class M2Drag : DragBase, IPointerDownHandler, IPointerUpHandler, IEndDragHandler
{
    public Mission2 Miss;

    public void OnPointerDown(PointerEventData eventData)
    {
        Miss.PointerDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Miss.PointerUp();
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        Miss.OnEndDrag();
    }
}
