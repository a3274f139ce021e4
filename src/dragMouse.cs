/*
 * Works as an on-screen joystick knob. startDrag makes it opaque and enables dragging. move
 * follows the pointer but keeps the knob within 192 units of its anchor. While dragging, Update
 * passes the offset divided by 192, a vector no longer than 1, to movin.onDragTrue each frame.
 * endDrag recentres and dims the knob.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class dragMouse : MonoBehaviour
{
    public moving movin;
    RectTransform rt;
    bool isDrop;
    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
        
    }
    public void mouseElement(bool isDrop)
    {

    }

    public void endDrag()
    {
        rt.anchoredPosition = new Vector2(0, 0);
        isDrop = false;
        GetComponent<Image>().color = new Color(1, 1, 1, 70f / 255f);
    }
    public void startDrag()
    {
        rt.anchoredPosition = new Vector2(0, 0);
        isDrop = true;
        GetComponent<Image>().color = new Color(1, 1, 1, 1f);
    }

    public void ChangeMove()
    {
        movin.onDragTrue(rt.anchoredPosition / 192f);
    }

    public void move(PointerEventData ed)
    {

        if (!isDrop || MenuSystem.isPause)
            return;

        Vector3 a;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, ed.position, ed.pressEventCamera, out a);
        rt.position = a;
        a = rt.anchoredPosition;

        // For example, a pointer at (300, 400) is 500 away and is pulled back to (115.2, 153.6).
        if (a.magnitude >= 192)
        {
            a.Normalize();
            a *= 192f;
        }
        
        rt.anchoredPosition = a;

    }

    // Update is called once per frame
    void Update()
    {
        if (!isDrop)
            return;
        ChangeMove();
    }
}
