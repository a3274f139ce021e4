/*
 * Ends a drag for the renderSpace above this object's parent. It hides the drag icon and, if
 * typeID is 0 and something is under the pointer, passes that object's parent to clickGO, then
 * resets clickID to -1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyButtonScriptLocation : MonoBehaviour, IEndDragHandler
{

    public renderSpace rs;
    // Use this for initialization
    void Start()
    {
        rs = transform.parent.GetComponentInParent<renderSpace>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        rs.mouseICON.SetActive(false);
        eventData.Reset();
        if (rs.typeID == 0 && eventData.pointerCurrentRaycast.gameObject != null)
        {
            rs.clickGO(eventData.pointerCurrentRaycast.gameObject.transform.parent.gameObject);
        }
        rs.clickID = -1;
        rs.mouseICON.SetActive(false);
    }
}
