/*
 * Keeps a static table of hero skins keyed by id and applies the chosen hero to the player when a
 * scene starts. The table is filled from JSON descriptions through LoadSettings(string).
 * SkinSelector.Start then reads the selected hero index from PlayerPrefs, and uses it to pick the
 * sprite, the animator controller and the extra health. Because herosList is static, it outlives
 * scene loads, and loading the same ids a second time throws on the duplicate key.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public struct SkinDesc{
	public int hp;
	public int id;
	public int price;
	public string desc;
}
public struct Skin{
    public Sprite sprite;
    public RuntimeAnimatorController animController;
    public  SkinDesc skinDesc;
}

public class SkinSettings{
	public static Dictionary<int, Skin> herosList = new Dictionary<int, Skin>();

	public static void CreateEmpty(string file){

		herosList.Clear();

	}

	public static void LoadSettings(SkinDesc[] skinDescs, Sprite[] spriteObject, RuntimeAnimatorController[] controllers){
        // Only the first two descriptions are read, so an array shorter than two throws.
        for (int i = 0; i < 2; i++)
        {
            Skin skin = new Skin();
            skin.skinDesc = skinDescs[i];
            skin.sprite = spriteObject[skin.skinDesc.id];
            skin.animController = controllers[skin.skinDesc.id];
            // Dictionary.Add throws on a repeated id, so each description needs a distinct id.
            herosList.Add(skin.skinDesc.id, skin);
        }
    }

	public static void LoadSettings(string file){
			SkinDesc[] skinDescs = JsonHelper.FromJson<SkinDesc> (file);
			for (int i = 0; i < 2; i++) {
				Skin skin = new Skin ();
				skin.skinDesc = skinDescs [i];
				herosList.Add (skin.skinDesc.id, skin);
			}
	}

	public static void SaveSettings(int id){

		SkinDesc[] skinList = new SkinDesc[herosList.Count];
		for (int i = 0; i < skinList.Length; i++) {
			// This looks up the dictionary by key i, not by position, so the ids must run from 0
			// to Count-1.
			skinList [i] = herosList [i].skinDesc;
		}

		string jsonString = JsonHelper.ToJson(skinList);
		Debug.Log(jsonString);
	}

}

public class SkinSelector : MonoBehaviour {

    public Sprite[] heroesSprite;
    public RuntimeAnimatorController [] heroesAnim;
    // Use this for initialization
    void Start ()
    {
        // The same selectHero index (default 0) picks the sprite, the controller and the table
        // entry, so all three must be ordered by hero id.
        GetComponent<SpriteRenderer>().sprite = heroesSprite[PlayerPrefs.GetInt("selectHero", 0)];
		GetComponent<Animator>().runtimeAnimatorController = heroesAnim[PlayerPrefs.GetInt("selectHero", 0)];
		HealthSystem.Instance.hp += SkinSettings.herosList[PlayerPrefs.GetInt("selectHero", 0)].skinDesc.hp;
		HealthSystem.Instance.maxHPArmor += SkinSettings.herosList[PlayerPrefs.GetInt("selectHero", 0)].skinDesc.hp;


	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
