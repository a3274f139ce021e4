using UnityEngine;

/// <summary>
/// Swaps a tree's sprite by its remaining health so it looks more damaged as it takes hits, and
/// turns its Animator off.
/// </summary>
public class treeSystem : MonoBehaviour {


	HealthSystemAI hsAI;
	SpriteRenderer sprite;
	// Use this for initialization
	void Start () {
		hsAI = GetComponent<HealthSystemAI>();
		sprite = GetComponent<SpriteRenderer> ();
		// This is the health per sprite step, taken from the starting hp; for example, 60 hp and 3
		// sprites give 20.
		factor = (int) (hsAI.hp / spriteList.Length);
		GetComponent<Animator> ().enabled = false;
	}

	public Sprite[] spriteList;
	private int factor;
	// Update is called once per frame
	void Update () {
		if (hsAI.hp <60 && hsAI.hp > 0) {
			// For example, hp 45 with a factor of 20 picks sprite 2.
			sprite.sprite = spriteList [(int)Mathf.Floor(hsAI.hp / factor)];
		}
	}
}
