/*
 * Fires enemy projectiles toward the parent MovingAi's target position. Setting isShoot triggers
 * one volley in the next LateUpdate. The volley clears the flag, stops the parent's movement,
 * spawns one or three bullets and refreshes the parent's map position. Each bullet is a new copy
 * of the bullet prefab, pushed by an impulse and marked as an AI bullet.
 */
using UnityEngine;

public class ShootAI : MonoBehaviour
{
    public GameObject bullet;
    public float startSpeed;
    public float endSpeed;
    public float accs;
    public float damage;
    public bool isShoot;
    public float freezTime;
    MovingAi ai;
    // Start is called before the first frame update
    public void Start()
    {
        ai = GetComponentInParent<MovingAi>();
    }

    void shootATBULLET()
    {
        isShoot = false;
        ai.moving = false;
        Vector2 pos = (ai.posEnd - transform.position).normalized;
        // The three-way type spreads the shots vertically with spawn offsets of -0.5, 0 and 0.5
        // units. All three share the same direction.
        if (bullet.GetComponent<colideBullet>().attackType == colideBullet.typeAttack.there)
        {
            shootBullet(pos , 0f , -0.5f );
            shootBullet(pos, 0f, 0f);
            shootBullet(pos, 0f, 0.5f);
        }
        else
        {
            shootBullet(pos, 0f, 0f);
        }
        ai.updatePosMap();
    }



    // Update is called once per frame
    void LateUpdate()
    {
        if(isShoot)
        shootATBULLET();
    }

    void shootBullet(Vector2 dir , float x = 0f , float y =0f  )
    {
        dir.Normalize();
        GameObject x2 = Instantiate(bullet);
        x2.transform.position = transform.position+new Vector3(x, y);
        x2.GetComponent<Rigidbody2D>().AddForce(dir * (endSpeed / 1.2f), ForceMode2D.Impulse);
        x2.GetComponent<movingBullet>().startY = transform.parent.position.y;
        x2.GetComponent<colideBullet>().AIbullet = true;
        if (ai.hs.halfAttack())
        {
            x2.GetComponent<colideBullet>().damage = damage/2f;
        }
        else
        {
            x2.GetComponent<colideBullet>().damage = damage;
        }
        x2.GetComponent<colideBullet>().freezTime = freezTime;
    }
}
