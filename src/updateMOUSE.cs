using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves a UI element to follow the mouse each frame by converting the pointer's viewport position
/// into anchored coordinates of a 1280×800 layout adjusted for the camera aspect.
/// </summary>
public class updateMOUSE : MonoBehaviour {
	RectTransform rt;
	// Use this for initialization
	bool isMouseDrop = false;
	void Start () {
		rt = GetComponent<RectTransform> ();

	}

	// Update is called once per frame
	void Update () {
		Vector2 temp = Camera.main.ScreenToViewportPoint (Input.mousePosition);

		if (isMouseDrop) {
			temp += GetComponentsInChildren<RectTransform> () [0].anchoredPosition;
			GetComponent<RectTransform> ().anchoredPosition = new Vector2 (temp.x, temp.y);
		} else {

			// At a 1.6 aspect the factor is 1, giving 1280×800; a wider aspect makes the factor
			// smaller and the resolution larger.
			float aspekt = 1.6f / Camera.main.aspect;
			Vector2 resolution = new Vector2 (1280/aspekt, 800/aspekt);


			// Subtracts half of a 128-unit size times the scale so the element is centred on the
			// pointer.
			GetComponent<RectTransform> ().anchoredPosition = new Vector2 (temp.x*resolution.x- (128*rt.localScale.x/2), temp.y * resolution.y - (128 * rt.localScale.y / 2));

		}

	}
}
