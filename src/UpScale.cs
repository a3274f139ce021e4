using UnityEngine;

public class UpScale : MonoBehaviour
{
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    public void Anim()
    {
        anim.SetBool("addCoin", true);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
