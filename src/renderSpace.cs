/*
 * Runs a shop and placement panel whose list is chosen by typeID: 0 for listBuulet projectiles, 1
 * for listBulid buildings. Picking a slot stores an index in clickID, and equip or clickMouse
 * shows that item's sprite on mouseICON. clickGO then applies the pick: a projectile goes into a
 * slot's CudeEvil, and a building is paid for and placed on a treeslot. setType switches lists,
 * renames the heading and shows one button per item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class renderSpace : MonoBehaviour
{
    public List<GameObject> listBuulet;
    public List<GameObject> listBulid;
    public List<GameObject> listButton2;
    public GameObject[] slotID;
    public Button.ButtonClickedEvent onClickKey;
    public  int typeID =0;
    public GameObject mouseICON;
    public statsSystem stats;
    public Text shopName;
    /// <summary>
    /// A value of -1 means nothing is picked. clickGO resets it after each placement, so each pick
    /// is used once.
    /// </summary>
    public int clickID = -1;
    public GameObject panel;
    public GameObject panel2;
    public int newClickID = -1;
    List<GameObject> deactiveList = new List<GameObject>();
    public void clickMouse()
    {
        if (typeID == 0)
            mouseICON.GetComponent<Image>().sprite = listBuulet[clickID].GetComponent<Bullet>().bullet.GetComponent<SpriteRenderer>().sprite;
        else
            mouseICON.GetComponent<Image>().sprite = listBulid[clickID].GetComponent<SpriteRenderer>().sprite;
    }
    public void clickSlots(int id)
    {
        clickID = id;
        print(clickID);
    }
    public void clickSlot(int id)
    {
        clickSlots(id);
    }

    public void equip()
    {
        if (typeID == 0)
        {
            mouseICON.GetComponent<Image>().sprite = listBuulet[clickID].GetComponent<Bullet>().bullet.GetComponent<SpriteRenderer>().sprite;
        }
        else
        {
            // Buildings are checked against stats.money here but are only charged on placement in
            // clickGO. The panel's parent is hidden while the icon is shown.
            int revalue = listBulid[clickID].GetComponent<statsSystem>().money;

            if (stats.money < revalue)
                return;
            transform.parent.gameObject.SetActive(false);
            mouseICON.GetComponent<Image>().sprite = listBulid[clickID].GetComponent<SpriteRenderer>().sprite;
        }
         mouseICON.SetActive(true);
    }

    public void clickGO(GameObject a)
    {
            if (a.tag == "slot")
            {

            if (clickID >= 0 && typeID == 0)
            {
                // The Image at index 1 under the slot receives the sprite; index 0 is the slot's
                // own Image when it has one.
                a.GetComponentsInChildren<Image>()[1].sprite = listBuulet[clickID].GetComponent<Bullet>().bullet.GetComponent<SpriteRenderer>().sprite;
                mouseICON.SetActive(false);
                a.GetComponentInChildren<CudeEvil>().revalue(listBuulet[clickID]);
                clickID = -1;
            }

            a.GetComponentInChildren<CudeEvil>().select();
        }
            else if (a.tag == "treeslot" && typeID == 1)
            {
                if(clickID >= 0)
            {
                int revalue = listBulid[clickID].GetComponent<statsSystem>().money;
                stats.subMoney(revalue);

                // The build spawns at the mouse's world point. It is then reparented to the slot
                // and its local z is zeroed, so it keeps its x and y but sits at the slot's depth.
                GameObject build = Instantiate(listBulid[clickID], Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
                    build.transform.SetParent(a.transform);
                    build.transform.localPosition = new Vector3(build.transform.localPosition.x, build.transform.localPosition.y,0);
                    build.transform.SetParent(null);
                mouseICON.SetActive(false);
                    clickID = -1;
                

            }
            
            }
            else if (clickID >= 0)
            {
            clickMouse();
            mouseICON.SetActive(true);
        }
        
        
}
    public void setType(int id)
    {
        
        typeID = id;
        int c = listBuulet.Count;
        shopName.text = "Снаряды";
        if (typeID == 1)
        {

            c = listBulid.Count;
            shopName.text = "сооружения";
        }
        for (int i = 0; i < deactiveList.Count; i++)
        {
            deactiveList[i].SetActive(true);
        }
        for (int i2 = 0; i2 < c; i2++)
         {
            updateInformationSlot(i2);
            listButton2[i2].SetActive(true);

        }
        // Extra buttons are hidden; for example, 3 buildings with 5 buttons shows buttons 0 to 2
        // and hides 3 and 4. listButton2 needs at least c entries.
        for (int i2 = c; i2 < listButton2.Count; i2++)
        {
            listButton2[i2].SetActive(false);


        }
    }

    void updateInformationSlot(int i)
    {


        


    }


    public void OnBecameVisible()
    {

    }

}
