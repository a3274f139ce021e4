using UnityEngine;
using UnityEngine.UI;

public class ComponentEnableTime : MonoBehaviour {
	float _time =0;
	public float time=5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		_time += Time.deltaTime;
		if (_time >= time) {
			GetComponent<Image>().enabled = true;
			GetComponent<Button>().enabled= true;
			this.enabled = false;
		}
	}
}
