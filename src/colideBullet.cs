/*
 * Decides what a projectile does on contact. OnTriggerStay2D stops it against walls. While it is
 * still moving, it damages, freezes and applies status effects to a valid target, chosen by
 * whether the AI fired the shot, and then marks it stopped. After any stop, Update spawns the
 * fallObject fragments once and destroys the projectile one second later. movingBullet also sets
 * isStop when a falling shot lands.
 */
using System.Collections.Generic;
using UnityEngine;

public class colideBullet : MonoBehaviour
{
    public enum typeAttack {
        normal,
        yad,
        damage,
        there,
    }
    public bool isStop;
    public float time;
    public HealthSystem hs;
    public bool AIbullet;
    public float damage;
    public float subdamage;
    public float freezTime;
    public typeAttack attackType = typeAttack.normal;
    public GameObject fallObject;
    List<GameObject> dmgObjects = new List<GameObject>();
    
    public void Start()
    {
        // Only AI shots need the HealthSystem on the object tagged "hs", because only their player
        // branch uses it.
        if (AIbullet)
        {
            hs = GameObject.FindGameObjectWithTag("hs").GetComponent<HealthSystem>();
        }
    }

    public void OnTriggerStay2D(Collider2D collision)
    {


        // A wall freezes the projectile in place and disables movingBullet. The isStop set here
        // also keeps the damage branch below from running.
        if (collision.tag == "wall")
        {
            GetComponent<Animator>().SetBool("fall", true);
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().isKinematic = true;

            GetComponent<Rigidbody2D>().gravityScale = 0f;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            isStop = true;
            GetComponent<movingBullet>().enabled = false;
        }
        // Player shots hit only Enemy; AI shots hit player, tree or maneken. A maneken takes no
        // damage here but still stops the projectile.
        if (!isStop)
        if ((AIbullet == false && collision.tag == "Enemy" )||( AIbullet && (collision.tag == "player" || collision.tag == "tree" || collision.tag == "maneken" )))
        {

                    if (collision.tag == "Enemy" || collision.tag == "tree")
                    {
                        // Dead targets return early, so the projectile passes through without
                        // stopping.
                        if (collision.GetComponent<Animator>().GetBool("dead"))
                        {
                            return;
                        }
                        if (collision.GetComponent<HealthSystemAI>() != null)
                        {

                            collision.GetComponent<HealthSystemAI>().damage(damage);
                            // Only shots without fallObject freeze. On a tree they deal 1000 extra
                            // damage instead.
                            if (!fallObject && freezTime > 0)
                            {
                                if (collision.tag == "tree")
                                {
                                    collision.GetComponent<HealthSystemAI>().damage(1000);

                                }
                                else
                                { 
                                    collision.GetComponent<HealthSystemAI>().freeze(freezTime);
                                }
                            }
                        

                            if (attackType == typeAttack.yad)
                            {
                                collision.GetComponent<HealthSystemAI>().StopAttack(3f);
                            }
                            if (attackType == typeAttack.damage)
                            {
                                collision.GetComponent<HealthSystemAI>().setNo(5f);
                            }

                        }
                    }
                    else if (collision.tag == "player")
                    {

                        hs.damage(damage);
                        if (!fallObject && freezTime > 0)
                        {
                            hs.player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

                            hs.freeze(freezTime);
                        }
                         if (attackType == typeAttack.yad)
                        {
                            hs.StopAttack(3f);
                        }
                        if (attackType == typeAttack.damage)
                        {
                            hs.setNo(5f);
                        }

                    }
            // The projectile breaks and turns kinematic, so it stays where it hit until Update
            // destroys it.
            dmgObjects.Add(collision.gameObject);
            GetComponent<Animator>().SetBool("break", true);
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().isKinematic = true;
            isStop = true;
        }
    }

    private void Update()
    {
        if (isStop )
        {
        // fallObject is cleared right after the burst, so the fragments spawn only once even
        // though Update keeps running until destruction.
        if (fallObject != null)
        {
                print("JOB");
                    // Two fragments go out at 45 degrees, and two steeper ones go out at about 56
                    // degrees, left and right.
                    exp(new Vector2(-.5f, .5f));
                    exp(new Vector2(0.5f, 0.5f));
                    exp(new Vector2(-0.4f, 0.6f));
                    exp(new Vector2(0.4f, 0.6f));
                    fallObject = null;
        }
            time += Time.deltaTime;
            if (time >= 1f)
            {
                Destroy(gameObject);
            }
        }
    }
    /// <summary>
    /// Each fragment copies the prefab with fallObject cleared, so it never splits again and can
    /// apply freezTime. It deals subdamage, keeps startY, spawns 1 right and 0.5 up, and flies
    /// under gravity with an impulse of dirEXP times 6, so (0.5, 0.5) gives (3, 3).
    /// </summary>
    void exp( Vector2 dirEXP)
        {
            GameObject exps = Instantiate(fallObject);
            exps.GetComponent<movingBullet>().isFall = fallObject.GetComponent<movingBullet>().isFall;
            exps.GetComponent<colideBullet>().fallObject = null;
            exps.transform.position = new Vector2(transform.position.x +1f, transform.position.y+0.5f);
            exps.GetComponent<movingBullet>().startY = GetComponent<movingBullet>().startY;
            exps.GetComponent<movingBullet>().enabled = true;
            exps.GetComponent<colideBullet>().isStop = false;
            exps.GetComponent<colideBullet>().damage = subdamage;
            exps.GetComponent<colideBullet>().freezTime = freezTime;
            Rigidbody2D r2d = exps.GetComponent<Rigidbody2D>();
                r2d.isKinematic = false;
                r2d.gravityScale = 1f;
            r2d.AddForce(dirEXP * 3f*2, ForceMode2D.Impulse);
        }
}
