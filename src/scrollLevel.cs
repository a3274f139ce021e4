using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the level-select screen: it unlocks level buttons from saved progress, starts a level or
/// a survival run, and scrolls the row of buttons. Start reads a per-scene activeLevel flag for the
/// preceding level. A flag of 0 locks the button, 2 plays an unlock animation once and rewrites the
/// flag to 1, and 1 just hides the lock image. loadLevel and surVail store the mode and level in
/// PlayerPrefs before loading build index 5. The static helpers read touch on Android and the mouse
/// elsewhere.
/// </summary>
public class scrollLevel : MonoBehaviour
{
    /// <summary>
    /// Set to true, every level is treated as newly unlocked.
    /// </summary>
    public const bool isTest = false;

	public RectTransform[] rectList;
	private Vector3 pos;
	private Vector3 delta;

	// Use this for initialization
	void Start () {
		Button[] temp = GetComponentsInChildren<Button> ();
		rectList = new RectTransform[temp.Length];

		for (int i = 0; i < temp.Length;i++){
			rectList [i] = temp [i].GetComponent<RectTransform> ();
		
			// Button i unlocks from the flag saved for level i-1, and the first button is always
			// open.
			if (i > 0) {
				int b = PlayerPrefs.GetInt ("activeLevel" + statsSystem.Inst.currentScene.ToString () + (i - 1).ToString(), 0);
				// Режим разработки все открыты
				if (isTest == true) {					
					b = 2;
				}
				if (b == 0) {
					temp [i].interactable = false;
				} else{
					if (b == 2) {
						temp [i].GetComponentInChildren<Animator> ().SetTrigger ("break");
						// Writing 1 means the break animation plays only on the first visit after
						// unlocking.
						PlayerPrefs.SetInt ("activeLevel" + statsSystem.Inst.currentScene.ToString () + (i - 1).ToString (), 1);
					} else {
						// Hides the second Image found under the button, the same one the
						// first-button branch hides.
						temp [i].GetComponentsInChildren<Image> () [1].gameObject.SetActive (false);
					}

					temp [i].GetComponentsInChildren<Text> () [0].color = new Color (1, 1, 1, 1);

					temp [i].interactable = true;
				}
			}
			else {
				temp [i].GetComponentsInChildren<Text> () [0].color = new Color (1, 1, 1, 1);
				temp [i].GetComponentsInChildren<Image> () [1].gameObject.SetActive (false);
			}


		}

	}

	public void loadLevel(int i){
		PlayerPrefs.SetInt ("isSuravil", 0);
		PlayerPrefs.SetInt ("level", i);
		SceneManager.LoadScene(5);
	}

	public void surVail(){
		PlayerPrefs.SetInt ("isSuravil", 1);
		PlayerPrefs.SetInt ("level", 0);
		SceneManager.LoadScene(5);
	}

	public void beginDrag(){
		pos = Input.mousePosition;
	}

	public void endDrag(){
		
	}

	public static Vector3 getTPos(){

		Vector3 pos;
		if (Application.platform == RuntimePlatform.Android) {
			// GetTouch throws when there is no current touch, so these helpers work only while a
			// finger is down.
			var touch = Input.GetTouch (0);
			var tPos = touch.position;
			pos = new Vector3 (tPos.x, Input.GetTouch (0).position.y, 0);
		} else {
			pos = Input.mousePosition;
		}
		return pos;

	}

	public static bool tButton2(){
		if (Application.platform == RuntimePlatform.Android) {
			return Input.GetTouch (0).phase == TouchPhase.Moved;
		} else {
			return Input.GetMouseButton (0);
		}

	}

	public static bool tButton(bool isUp){

		if (Application.platform == RuntimePlatform.Android) {
			if (isUp)
				return Input.GetTouch (0).phase == TouchPhase.Ended;
			else
				return Input.GetTouch (0).phase == TouchPhase.Began;

		} else {
			if (!isUp)
				return Input.GetMouseButtonDown (0);
			else
				return Input.GetMouseButtonUp (0);

		}
	}
	public void Move(bool left){

		if (left) {
			delta = Vector2.right*60;
		} else {
			delta = Vector2.left*60;
		}

		// Scrolling stops at the ends: leftward once the last button's x is at or below 669,
		// rightward once the first button's x is at or above 0. Each step moves every button by
		// 240 (60 × 4).
		if (rectList [rectList.Length - 1].anchoredPosition.x <= 669 && delta.x < 0)
			return;
		if (rectList [0].anchoredPosition.x >= 0 && delta.x > 0)
			return;

		for (int i = 0; i < rectList.Length; i++) {
			rectList [i].anchoredPosition = new Vector3 (rectList [i].anchoredPosition.x + delta.x*4, rectList [i].anchoredPosition.y);
		}
		pos.x = pos.x + delta.x;
	}

	// Update is called once per frame
	void Update () {

	}
}
