/*
 * Menu actions that load scenes by build index and mute the music, plus a static pause flag that
 * HealthSystem also sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuSystem : MonoBehaviour {

    public static bool isPause = true;

    public void ChangeMusic()
    {
        // Mutes the music when the RadioButton that changed last is off.
        statsSystem.Inst.GetComponent<AudioSource>().mute = !RadioButton.lastChangeButton.isOn;
    }
    void Start () {
        isPause = false;
	}
	public void startGame()
    {
        SceneManager.LoadScene(1);

    }
    public void MainMenu()
    {
        SceneManager.LoadScene(0);

    }
    public void shopMenu()
    {
        SceneManager.LoadScene(4);

    }
    public void statsMenu()
    {
        SceneManager.LoadScene(2);

    }

}
