using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectHP : MonoBehaviour {
	public GameObject[] star;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		int count = PlayerPrefs.GetInt ("Star:" + SceneManager.GetActiveScene ().buildIndex + "-" + PlayerPrefs.GetInt ("level"),0);

		for (int i = 0; i < count; i++) {
			star [i].SetActive (true);
		}

	}
}
