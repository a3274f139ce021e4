using UnityEngine;

public class fadeText : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	void OnEnable(){
		GetComponent<UnityEngine.UI.Text> ().color = Color.white;
		times = 1;
	}

	float times = 1;
	// Update is called once per frame
	void Update () {
		times -= Time.deltaTime;
		UnityEngine.UI.Text temp = GetComponent<UnityEngine.UI.Text> ();
		temp.color = new Color (1, 1, 1, times);
		if (temp.color.a <= 0) {
			gameObject.SetActive (false);
		}
	}
}
