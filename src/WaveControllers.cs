/*
 * Holds per-level wave roots and end events indexed by the saved "level" value, with seven slots
 * by default. Start activates the current level's root and registers the static instance.
 */
using UnityEngine;
using UnityEngine.Events;
public class WaveControllers : MonoBehaviour
{
    public GameObject[] waveControllers = new GameObject[7];
    public UnityEvent[] endWaveControllers = new UnityEvent[7]; 
    public   GameObject[] enemys;
    public static WaveControllers Instance;
    public static WaveControllers getInstanceSafe()
    {
        // This lookup covers callers that run before Start has set Instance.
        if (Instance == null)
        {
            Instance = FindObjectOfType<WaveControllers>();
        }
        return Instance;
    }
    void Start()
    {
        if (waveControllers[PlayerPrefs.GetInt("level")])
        {
            waveControllers[PlayerPrefs.GetInt("level")].gameObject.SetActive(true);
        }
       
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
