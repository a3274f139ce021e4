/*
 * Drives a shop screen whose tabs each own a panel of BulletScript items. changeCol shows only the
 * chosen tab's panel, paints its label with color and resets every item in it; Start opens tab 0.
 * buybullet and selBullet act on selectBullet, which must be assigned first. They store purchases
 * and selections in PlayerPrefs under separate bullet and hero keys.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class Tab {
    //tag, panel
    public Text name;
    public GameObject panel;
    public Text money;
    public Text desc;
}
public class ShopSystem : MonoBehaviour
{
    public GameObject buyButton;
    public GameObject selectButton;
    public GameObject panelBuy;
    [SerializeField]
    public Tab[] buttonList;
    public  BulletScript selectBullet;
    public Color color;
    public uint col;
    

    

    
    public void buybullet()
    {
        if (selectBullet.isBullet)
        {
            PlayerPrefs.SetInt("buy-bullet-" + selectBullet.idBullet, 1);

        }
        else
        {
            PlayerPrefs.SetInt("buy-hero-" + selectBullet.idBullet, 1);
        }
        PlayerPrefs.Save();
        // The purchase flag is saved before the price is subtracted. Swapping the buttons lets the
        // item be selected right after buying.
        statsSystem.Inst.subMoney(selectBullet.money);
        buyButton.gameObject.SetActive(false);
        selectButton.gameObject.SetActive(true);
    }

    public void selBullet()
    {
        selectBullet.select();
        if (selectBullet.isBullet)
        {
            PlayerPrefs.SetInt("selectBullet", selectBullet.idBullet);
            
        }
        else
        {
            PlayerPrefs.SetInt("selectHero", selectBullet.idBullet);
            
        }
        PlayerPrefs.Save();
    }

    void Start()
    {
        changeCol(0);    
    }
    public void changeCol( int col)
    {
        // col must be a valid tab index. For example, changeCol(2) with three tabs activates panel
        // 2, hides panels 0 and 1, and paints label 2 with color while the other labels turn
        // white.
        this.col = (uint)col;
        

        for (int i = 0; i < buttonList.Length; i++)
         {
            if(col == i)
            {
                buttonList[i].panel.SetActive(true);
            }
            else
            {
                buttonList[i].panel.SetActive(false);

            }
            
            buttonList[i].name.color = col != i ? new Color(1, 1, 1) : color;
         }
        BulletScript[] bpl = buttonList[col].panel.GetComponentsInChildren<BulletScript>();
        for (int i = 0; i < bpl.Length; i++)
        {
            bpl[i].resetCol();
            
        }
        
    }
    

    // Update is called once per frame
    void Update()
    {

    }
}
