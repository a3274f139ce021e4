/*
 * Holds a level button's visuals. mov asks selectScene to move to this button's anchored position
 * divided by 1.25, so (250, 100) becomes (200, 80).
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonControl : MonoBehaviour
{
    public SelectScene selectScene;
    
    public GameObject zamok;
    public Image zamokSpr;
    public Text nameLocation;
    public Image background;
    public Text starText;
    void Start()
    {
        
    }
    public void mov()
    {
        Vector3 pos = GetComponent<RectTransform>().anchoredPosition;
        selectScene.moving(pos/1.25f);
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
