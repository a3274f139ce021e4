/*
 * Shop entry for either a bullet or a hero skin, chosen by isBullet. Start fills the description
 * and price from the settings lists and marks the saved choice. Clicking shows the item in the
 * shared ShopSystem panel, with buy or select enabled according to PlayerPrefs ownership flags.
 * The static oldSelect keeps one selection marker visible across all entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletScript : MonoBehaviour {

	public int idBullet = 1;
	public bool isBullet = true;
	[HideInInspector]
	public Sprite sprite;
	public GameObject leftPanel;
	public ShopSystem shops;
	public string desc;
	public int money;
	public GameObject selectButton;
	public static GameObject oldSelect;
	public GameObject zamok;
	public void bulletSelect()
	{
		leftPanel.GetComponentsInChildren<Image>()[1].sprite = sprite;
		shops.selectBullet = this;	
		shops.panelBuy.gameObject.SetActive(true);
		// Ownership keys differ by kind, buy-bullet-N or buy-hero-N, where 0 means not bought.
		bool byuNot = isBullet? PlayerPrefs.GetInt("buy-bullet-"+idBullet,0)==0 : PlayerPrefs.GetInt("buy-hero-" + idBullet, 0) == 0;
		// Item id 0 always counts as owned, so it never shows the buy button.
		if (byuNot && idBullet != 0) {
			shops.buyButton.gameObject.SetActive(true);
			shops.selectButton.gameObject.SetActive(false);
			shops.buyButton.GetComponent<Button>().interactable = statsSystem.Inst.money >= money;
		}else
		{
			shops.buyButton.gameObject.SetActive(false);
			shops.selectButton.gameObject.SetActive(true);
		}
		shops.buttonList[0].desc.text = desc;
		shops.buttonList[0].money.text = money.ToString();
	}

	public void resetCol()
	{
		if (isBullet) {
			if (PlayerPrefs.GetInt("selectBullet", 0) == idBullet) {
				select ();
			}
		} else {
			if (PlayerPrefs.GetInt("selectHero", 0) == idBullet) {
				select ();
			}
		}	
	}
	// Use this for initialization
	void Start () {
		resetCol();
		if (isBullet) {
			desc = string.Format("{0}\n\nУрон:{1}",BulletSetings.bulletList[idBullet].bulletDesc.descItem,BulletSetings.bulletList[idBullet].bulletDesc.damage);
			money = BulletSetings.bulletList[idBullet].bulletDesc.price;
			// Bullets from location 0 are always clickable; others need that location's buying
			// flag saved as the string "true", and zamok shows while locked.
			GetComponent <Button> ().interactable = bool.Parse(PlayerPrefs.GetString("buying" + BulletSetings.bulletList[idBullet].bulletDesc.location,"false")) || BulletSetings.bulletList[idBullet].bulletDesc.location == 0;
			zamok.SetActive(!GetComponent<Button>().interactable);
		} else {
			desc = string.Format("{0}\n\nЗдоровье:{1}",SkinSettings.herosList[idBullet].skinDesc.desc,100 + SkinSettings.herosList[idBullet].skinDesc.hp);
			money = SkinSettings.herosList[idBullet].skinDesc.price;
		}
		sprite = GetComponentsInChildren<Image>()[1].sprite;
	}

	public void select()
	{	
		if (oldSelect) {
			oldSelect.SetActive(false);
		}
		oldSelect = selectButton;
		selectButton.SetActive(true);

	}

	// Update is called once per frame
	void Update () {
	
	}
}
