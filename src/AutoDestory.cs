/*
 * Fades a Text out over one second. start(string) sets the message, resets the timer and enables
 * the component; Update counts the timer down and disables the component at zero; FixedUpdate
 * copies the timer into the text's alpha.
 */
using UnityEngine;
using UnityEngine.UI;
public class AutoDestory : MonoBehaviour {
    float time = 1;
    Text uiText;
    public bool buy;
    // Use this for initialization
    void Start () {
         uiText = GetComponent<Text>();
    }
   
    public void start(string waveText)
    {
        time = 1;
        uiText.text = waveText;
        buy = false;
        enabled = true;
    }
    /// <summary>
    /// Sets buy and adds to the waveCount stat when an object tagged statsObject exists; the fade
    /// timer and enabled state are left as they are.
    /// </summary>
    public void start(WaveController go)
    {
        
        buy = true;
        GameObject statsObject = GameObject.FindGameObjectWithTag("statsObject");
        if (statsObject != null)
        {
            statsObject.GetComponent<statsSystem>().addStats("waveCount");
         }
    }
    // Update is called once per frame
    void Update () {
        time -= Time.deltaTime;
        if(time <= 0)
        {
            enabled = false;
        }
    }
    public void FixedUpdate()
    {
        uiText.color = new Color(uiText.color.r, uiText.color.g, uiText.color.b, time);

    }
}
