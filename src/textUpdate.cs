using UnityEngine;

public class textUpdate : MonoBehaviour{

	GameObject statsText;
    // Use this for initialization
    void Start()
    {
    }


	public void saveMoney(){
		statsText = GameObject.FindGameObjectWithTag ("statsObject");

		statsText.GetComponent<statsSystem> ().saveMoney ();
	}

	public void OnEnable(){
		statsText = GameObject.FindGameObjectWithTag ("statsObject");
	}

	// Update is called once per frame
	void Update () {
	}
}
