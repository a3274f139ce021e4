using UnityEngine;

public class renderSpaceContinue : MonoBehaviour
{
    public renderSpace backSpace;
    public GameObject panel;
    bool test;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void clickGO(GameObject a)
    {
        if (test)
            return;

        backSpace.clickGO(a);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
