/*
 * A UI Text that shows the ammo of an assigned bullet object. When selected, it makes that bullet
 * the one the player's Shoot component fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class CudeEvil : MonoBehaviour {

    public GameObject shootObj;
    GameObject player;
    // Use this for initialization
    void Start () {
        player = GameObject.Find("player");
    }
	public void select()
    {
        print("reselect");
        if(shootObj!=null)
        {
            player.GetComponentInChildren<Shoot>().bullet = shootObj.GetComponent<Bullet>();
        }
    }
    public void revalue(GameObject a)
    {
        shootObj = a;
    }
	// Update is called once per frame
	void Update () {
        // With no object or negative ammo the text is blanked, and the return skips the ammo
        // display below.
        if(shootObj==null|| shootObj.GetComponent<Bullet>().ammo<0)
        {
            GetComponent<Text>().text = string.Empty;
            return;
        }
        if ( shootObj.GetComponent<Bullet>().ammo>=0)
        {
            GetComponent<Text>().text = shootObj.GetComponent<Bullet>().ammo.ToString();
        }
    }
}
