/*
 * Makes each level button load the level that matches its position among its siblings and shows
 * that number one-based, so the third child loads level 2 and is labelled 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class LoadLevel : MonoBehaviour {
    public int levelID;
    public scrollLevel Scrolllevel;
    void Start()
    {
        levelID = transform.GetSiblingIndex();
        GetComponent<Button>().onClick.AddListener(() => Scrolllevel.loadLevel(levelID));
        GetComponentInChildren<StarSystem>().SceneCLear();
        GetComponentInChildren<Text>().text = (levelID+1).ToString();
    }
    // Update is called once per frame
    void Update () {
		
	}

}
