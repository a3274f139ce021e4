using UnityEngine;

public class skipTime : MonoBehaviour
{

    public WaveController wc;
    public bool buy;

	// Use this for initialization
	void Start ()
	{

	}
    public void changeWC(GameObject wc)
    {
        this.buy = true;
        this.wc = wc.GetComponent<WaveController>();
    }

    public void skip()
    {
        this.buy = false;
    }

	// Update is called once per frame
	void Update ()
	{
	
	}
}
