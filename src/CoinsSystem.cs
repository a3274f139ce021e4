/*
 * A coin that flies toward an UpScale object. When it touches a collider tagged money, it adds its
 * value to the stats and to the level's money total, then destroys itself.
 */
using UnityEngine;

public class CoinsSystem : MonoBehaviour {

	public statsSystem stats;
	[HideInInspector]
	public int money = -1;
    Vector3 tran;
	// Use this for initialization
	void Start () {
        stats = GameObject.FindGameObjectWithTag("statsObject").GetComponent<statsSystem>();
        tran = FindObjectOfType<UpScale>().transform.position;
        // Minus one marks an unset value, so a coin given a value before Start keeps it. Otherwise
        // the int overload of Range picks 10 to 19.
        if (money==-1)
        {
            money = Random.Range(10,20);
        }
	}
	
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag== "money")
        {
            stats.setMoney(stats.money + money);
            HealthSystem.Money += money;
            collision.GetComponent<UpScale>().Anim();
            Destroy(gameObject);
        }
    }

	// Update is called once per frame
	void Update () {
        // Velocity is reset every frame to length 5, pointing at the target position captured in
        // Start and keeping the coin's own z.
        GetComponent<Rigidbody2D>().velocity =  (new Vector3(tran.x,tran.y,transform.position.z) - transform.position).normalized * 5f;
	}
}
