/*
 * Finishes a level when active is called. It pauses the menu, marks the level as completed and
 * awards one to three stars from the remaining health. Only a better star count is kept. It then
 * fires the level's end event and shows the win object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaveController : MonoBehaviour
{
    public bool start;
    public float time;
    public GameObject win;
    public static bool isFirst;
    public bool isFinal;
    // Start is called before the first frame update
    void Start()
    {
        isFirst = true;
    }
    public void active()
    {
        MenuSystem.isPause = true;
        PlayerPrefs.SetInt("activeLevel" + SceneManager.GetActiveScene().buildIndex.ToString()+ PlayerPrefs.GetInt("level").ToString() , 2);
        // Health as a percent of maxHPArmor sets the stars: 75 or more gives three, 50 up to 75
        // gives two, and anything lower gives one. isRemove overrides the result to one.
        float procentHP = HealthSystem.Instance.hp / HealthSystem.Instance.maxHPArmor * 100f;
        int col = 1;
        if (procentHP >= 50)
        {
            col = 2;
        }
        if (procentHP >= 75)
        {
            col = 3;
        }
        if (HealthSystem.Instance.isRemove)
        {
            col = 1;
        }
        if(col > PlayerPrefs.GetInt("Star:" + SceneManager.GetActiveScene().buildIndex.ToString() + "-" + PlayerPrefs.GetInt("level").ToString(), 0))
        {
            PlayerPrefs.SetInt("Star:" + SceneManager.GetActiveScene().buildIndex.ToString() + "-" + PlayerPrefs.GetInt("level").ToString(), col);
        }
        PlayerPrefs.Save();
        WaveControllers.Instance.endWaveControllers[PlayerPrefs.GetInt("level")].Invoke();
        win.SetActive(true);
    }
}
