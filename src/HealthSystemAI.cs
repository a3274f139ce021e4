/*
 * Health and timed debuffs for an enemy, and the base of HealthSystem. damage(float) subtracts hp,
 * plays a hit clip and refreshes the bar through changeHP. At zero it refills hp and calls the
 * parameterless damage(), which removes the bar and either starts the dead animation or destroys
 * the object. Three debuff timers, indexed by Typedebuff, count down in FixedUpdate. The setters
 * only ever raise a timer, and the getters report whether one is still running.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class HealthSystemAI : MonoBehaviour
{
    enum Typedebuff
    {
        freeze,
        StopAttack,
        damageNO
    }
    float timer;
    public GameObject hpAI, hpAI2;

    Rigidbody2D rb2d;
    float maxHP;
    Animator anim;
    public AudioSource src;
    public AudioClip deadSound, failed;
    public int order;
    public UnityEvent dead;
    void Start()
    {
        // maxHP copies hp as set in the Inspector, so that value is the bar's full size.
        maxHP = hp;
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        if (src == null)
        {
            src = GetComponent<AudioSource>();
        }
        // The starting sorting order is kept so a dead body can be drawn one layer lower.
        order = GetComponent<SpriteRenderer>().sortingOrder;
    }
    public float hp = 100f;
    public float moddificator = 0.5f;
    public float maxHPArmor = 100f;

    float[] timebuff = new float[3];
    public void FixedUpdate()
    {
        for (int i = 0; i < timebuff.Length; i++)
        {
            if (timebuff[i] > 0)
            {
                // Inside FixedUpdate, deltaTime equals the fixed step.
                timebuff[i] -= Time.deltaTime;
            }
        }
        if (timer > 0f)
        {
            timer -= Time.fixedDeltaTime;
        }
    }
    public virtual void damage(float dmg)
    {
        // An object already in its dead animation takes no further damage.
        if (anim != null && anim.GetBool("dead"))
            return;
        if (src != null)
        {
            src.clip = failed;
            src.Play();
        }
        hp -= dmg;
        if (hp <= 0f)
        {
            hp = maxHPArmor;
            damage();

        }
        changeHP();
    }
    protected virtual void changeHP()
    {
        if (hpAI != null)
        {
            // Bar x scale is the hp fraction times moddificator; for example, 50 of 100 with 0.5
            // gives 0.25, and y stays 0.5.
            hpAI.transform.localScale = new Vector3(hp / maxHP * moddificator, moddificator);
        }
    }
    public bool getFreeze()
    {
        return timebuff[(int)Typedebuff.freeze] > 0f;
    }
    public void freeze(float seconds)
    {
        print("freeze");
        // A shorter new duration is ignored, so overlapping freezes keep the longest remaining
        // time.
        if (timebuff[(int)Typedebuff.freeze] <= (seconds))
        {
            timebuff[(int)Typedebuff.freeze] = seconds;
            print(true);
        }
        else
        {
            print(false);
        }
    }
    public bool StopAttack()
    {
        return timebuff[(int)Typedebuff.StopAttack] > 0f;
    }
    public void StopAttack(float seconds)
    {
        if (timebuff[(int)Typedebuff.StopAttack] <= (seconds))
        {
            timebuff[(int)Typedebuff.StopAttack] = seconds;
        }
    }
    public bool halfAttack()
    {
        return timebuff[(int)Typedebuff.damageNO] > 0f;
    }
    public void setNo(float seconds)
    {
        if (timebuff[(int)Typedebuff.damageNO] <= (seconds))
        {
            timebuff[(int)Typedebuff.damageNO] = seconds;
        }

    }
    public void Kill()
    {
        damage();
    }
    protected virtual void damage()
    {
        // Without an Animator the object is removed at once. With one, it stays to play its death
        // and drops one sorting layer.
        Destroy(hpAI.gameObject);
        if (anim != null)
        {
            if (src != null)
            {
                src.clip = deadSound;
                src.Play();
            }
            anim.enabled = true;
            anim.SetBool("dead", true);
            GetComponent<SpriteRenderer>().sortingOrder = order - 1;
        }
        else
        {
            Destroy(gameObject);
        }
        if(rb2d!=null)
        {
            rb2d.velocity = new Vector2(0, 0);
        }


    }
}
