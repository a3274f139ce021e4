/*
 * Plays music on one AudioSource, switching to the first battle track for level scenes and to the
 * menu clip after leaving one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioList : MonoBehaviour {

	public AudioClip menu;
	public AudioClip[] gameWar;
	public AudioClip[] sceneMusic;
	public static AudioList inst;
	int sceneID = 0;
	// Use this for initialization
	AudioSource src;
	void Start () {
		SceneManager.sceneLoaded += sceneLoaded;
		inst = this;
		src = GetComponent<AudioSource>();
	}
	public void stop()
	{
		src.Stop();
	}

	void sceneLoaded(Scene arg0, LoadSceneMode arg1)
	{
		if (arg0.buildIndex >= SelectScene.idLevelStart)
		{
			playGameMusic();
		}else
		if (sceneID >= SelectScene.idLevelStart){
			src.Stop();
			src.clip = menu;
			src.Play();
		}

		sceneID = arg0.buildIndex;
		
	}

	public void playMusic(AudioClip clip)
	{
		src.Stop();
		src.clip = clip;
		src.Play();
	}

	public void playGameMusic()
	{
		playMusic(gameWar[0]);
	}
}
