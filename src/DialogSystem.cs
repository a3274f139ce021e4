/*
 * Chains dialog panels: a panel with a next dialog hides the HUD and opens that dialog on click,
 * while the last panel calls changeWalked(false), restores the HUD and hides its grandparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSystem : MonoBehaviour {

	public GameObject nextDialog;
	public MovingAi spawn;
	public GameObject HUD;
	// Use this for initialization
	void Start () {
	if (nextDialog != null) {
			GetComponent<Button>().onClick.AddListener(delegate()
			{
				nextDialog.SetActive(true);
				gameObject.SetActive(false);
			});

			HUD.SetActive(false);
	}else
		{
			GetComponent<Button>().onClick.AddListener(delegate()
			{
				spawn.changeWalked(false);
				HUD.SetActive(true);
				transform.parent.parent.gameObject.SetActive(false);
				gameObject.SetActive(false);
			});
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
