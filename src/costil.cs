using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class costil : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
