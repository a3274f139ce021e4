/*
 * Plays the win sound when the win panel is enabled and grants a money gift drawn from a
 * configured list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class GiftCode{
    public int money;
    public int skin = -1;
    public int bullet = -1;
    [Range (0,100)]
    public float change = 100;
}
public class WinBar : MonoBehaviour {

	[SerializeField]
	private GiftCode[] giftCodes;

	public AudioClip winClip;
	public AudioSource src;
	public AudioClip giftOpen;
	public Text textGift;
	// Use this for initialization
	void Start () {
	}
	
	void OnEnable(){
		AudioList.inst.stop ();
		src.clip = winClip;
		src.Play ();
	}

	public void ActiveGiftFree(){
        // With int bounds, Random.Range excludes the upper bound, so every index from 0 to
        // Length-1 can be drawn; an empty array throws.
        int moneyWon = giftCodes[Random.Range(0, giftCodes.Length)].money;

		statsSystem.Inst.addMoney (moneyWon);
		textGift.text = moneyWon.ToString ();
		// Shows the parent panel of the gift text so the amount becomes visible.
		textGift.transform.parent.gameObject.SetActive (true);
		HealthSystem.Money += moneyWon;
		src.clip = giftOpen;
		src.Play ();


	}
	// Update is called once per frame
	void Update () {
		
	}
}
