/*
 * Turns a UI button into a spawner with a cooldown. A click places a copy of listBulid[bullID]
 * beside the player, then disables the button until Update has counted maxTime seconds down.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialForce : MonoBehaviour
{

    public int bullID;
    Button button;
    public GameObject player;
    public GameObject[] listBulid;
    public float maxTime = 10f;
    private float time = 10f;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
        time =0f;
    }

    public void clickMouse()
    {
        if (button.interactable)
        {
            GameObject build = Instantiate(listBulid[bullID]);
            // Parenting first makes the offset two units along the player's local right axis;
            // detaching afterwards keeps that world position.
            build.transform.SetParent(player.transform);
            build.transform.localPosition = Vector3.right*2f;
            build.transform.SetParent(null);
            
            button.interactable = false;
            time = maxTime;
        }
    }

    public void clickGO()
    {
        
    }
  

    // Update is called once per frame
    void Update()
    {
        if (!button.interactable)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
            else
            {
                button.interactable = true;
            }
        }
    }
}
