using UnityEngine;

public class CutScenes : MonoBehaviour {

	public Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	public void playAnim(string anim)
	{
		this.anim.Play(anim);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
