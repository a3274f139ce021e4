using UnityEngine;

public class autoPlay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<ParticleSystem>().isPlaying)
        {
            
            GetComponent<ParticleSystem>().Play();
        }
    }
}
