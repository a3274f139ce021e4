/*
 * Shows the stars earned on a level button by switching the star images to their lit sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Star{
	public Sprite on;
	public Sprite off;
}
public class StarSystem : MonoBehaviour {
	public Star[] star = new Star[3]; // 0-1-2



	public void SceneCLear(){
		// The star count is read from a key built from the scene number and the level ID, and
		// defaults to 0.
		int count = PlayerPrefs.GetInt ("Star:" + statsSystem.Inst.currentScene + "-" + GetComponentInParent<LoadLevel> ().levelID , 0);
		for (int i = 0; i < count; i++) {
			// The first Image found is skipped, so star i uses image i+1; this depends on child
			// order.
			GetComponentsInChildren<Image> () [i+1].sprite = star [i].on;
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
