/*
 * Activates ActiveObject whenever this component is enabled, and never deactivates it.
 */
using UnityEngine;

public class EnabledForEnabled : MonoBehaviour {

	// Use this for initialization
	public GameObject ActiveObject;
	void Start () {
	
	}
	
	void OnEnable()
	{
		ActiveObject.SetActive(true);
	}


	void Update () {
	
	}
}
