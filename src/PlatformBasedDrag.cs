/*
 * Turns pointer input on this UI element into a drag handled by dm. Pressing snaps the element
 * under the pointer and starts the drag, moves are passed on, and releasing ends the drag and puts
 * the element back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlatformBasedDrag : MonoBehaviour,  IDragHandler, IPointerUpHandler, IPointerDownHandler {
    public dragMouse dm;
   

    public void OnDrag(PointerEventData eventData)
    {
        dm.move(eventData);
    }
    RectTransform rt;
    // Use this for initialization
    void Start () {
        rt = GetComponent<RectTransform>();
	}
    bool isDrop;
    public void mouseElement(bool isDrop)
    {

    }
    Vector3 Tpos;
    public void OnPointerUp(PointerEventData eventData)
    {
        dm.endDrag();
        rt.position = Tpos;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Rect r =  rt.rect;
        r.center = eventData.position;
        // Remembers the resting position so that OnPointerUp can restore it.
        Tpos = rt.transform.position;
        Vector3 position;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out position);
        rt.transform.position = position;
        dm.startDrag();
    }
}
