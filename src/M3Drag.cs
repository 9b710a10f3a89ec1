/*
 * Relays pointer down, pointer up and drag-end events from the dragged item to its Mission3, which
 * judges taps and drops.
 */
using UnityEngine.EventSystems;

public class M3Drag:DragBase,IPointerDownHandler,IPointerUpHandler,IEndDragHandler
{
    public Mission3 Miss;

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
