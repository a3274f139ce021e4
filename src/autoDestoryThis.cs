/*
 * Destroys its object once time reaches seconds. From morg seconds onward it makes the sprite
 * blink by sliding alpha between 1 and 0 at one unit per second.
 */
using UnityEngine;

public class autoDestoryThis : MonoBehaviour
{
    public float time;
    bool right;
    public int morg = 3;
    public int seconds =6;
    float delta =1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        time+=Time.deltaTime;
        if (time > morg)
        {
            if (right)
            {
                delta += Time.deltaTime;
            }
            else
            {
                delta -=Time.deltaTime;
            }
            // Clamping and reversing direction makes alpha bounce: starting at 1, it falls to 0
            // over one second, then climbs back.
            if (delta > 1)
            {
                delta = 1;
                right = false;
            }
            else if (delta < 0)
            {
                delta = 0f;
                right = true;
            }
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, delta);
        }
        if(time >= seconds)
        {
            Destroy(gameObject);
        }
    }
}
