/*
 * Fades an Image from firstColor to nextColor over about one second each time it is enabled,
 * optionally starting a clip through AudioList; isDone reports when the fade has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnabledScript : MonoBehaviour {

	// Use this for initialization
	Image image;
	public AudioClip start;
	public Color nextColor = new Color(1,1,1,1);
	public Color firstColor = new Color(1,1,1,0);
	float times =1;
	public bool isDone()
	{
		return image.color == nextColor;
	}
	// Use this for initialization
	public void EnableImage () {
			times =1;

		 image = GetComponent<Image>();
		image.color = firstColor;
		if (start)
		{
			AudioList.inst.playMusic(start);
		}

	}

	void OnEnable()
	{
		EnableImage();
	}

	public void DisableAudioList()
	{
		AudioList.inst.playGameMusic();
	}

	void Start()
	{
		EnableImage();
	}
	// Update is called once per frame
	void Update () {
		image.color = Color.Lerp(nextColor,firstColor,times);
		times -= Time.deltaTime;
		if (times <= 0)
		{
			// Clamping leaves the color exactly at nextColor so isDone can succeed.
			times = 0;
		}
	}
}
