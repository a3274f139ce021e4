/*
 * Fires the player's selected bullet and drives the reload icon. Fire and shootBullet only store a
 * speed and start the kick animation; the next Update spawns the bullet, or three bullets for the
 * there attack type. tr is the cooldown: it is set from the bullet's released value, counts down
 * each frame, and its ratio picks the icon sprite. While the player is dead, the deadkill state is
 * playing and live is zero or more, Update clears the dead flag after 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shoot : MonoBehaviour {
    /// <summary>
    /// -1 means no shot is pending; zero or more is a speed waiting for Update.
    /// </summary>
    private float kickspeed = -1;
    public GameObject healthbar, healthbarRed;
    private SpriteRenderer healthbarSR, healthbarRedSR;
    moving player;
    private float currentspeed = 10f;
    Animator playerAnimator;
    public static Shoot Instance;
    public GameObject[] bulletPrefarbs;
    GameObject bulletPrefarb;
    public float time;
    float tr;
    public Bullet bullet;
    public Image animButton;
    public HealthSystem hs;
    public AudioSource src;
    public AudioClip shoot;
    public Sprite[] spriteList;
    
    // Use this for initialization
    void Start()
    {
        player = transform.parent.GetComponent<moving>();
        playerAnimator = transform.parent.GetComponent<Animator>();
        // One selectBullet index picks both the bullet data and the prefab, so both arrays must be
        // in the same order.
        bullet = BulletSetings.bulletList[PlayerPrefs.GetInt("selectBullet",0)];
        bulletPrefarb = bulletPrefarbs[PlayerPrefs.GetInt("selectBullet",0)];
        Instance = this;
    }
    public void Fire()
    {
        // No firing during cooldown, while dead, while frozen, or while attacks are stopped.
        if (tr> 0|| playerAnimator.GetBool("dead"))
        {
            return;
        }
        if(hs.getFreeze()||hs.StopAttack())
        {
        return;
        }
        shootBullet(10f);
        tr = bullet.bulletDesc.released;
        if (shoot != null)
        {
            src.clip = shoot;
            src.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
        player.canMove = true;
        if (kickspeed >= 0)//shooting speed
        {
            shootBullets(new Vector2(1, 0), kickspeed);
            if(bulletPrefarb.GetComponent<colideBullet>().attackType == colideBullet.typeAttack.there)
            {
                shootBullets(new Vector2(0.5f, -1.5f), kickspeed);
                shootBullets(new Vector2(0.5f, 1.5f), kickspeed);
            }
            kickspeed = -1;
        }
        // The sprite index is the remaining cooldown fraction times the sprite count, clamped to
        // the array. For example, tr 0.5 of 1 with 4 sprites shows sprite 2, and a finished
        // cooldown shows sprite 0.
        int i = (int)((tr / bullet.bulletDesc.released) * spriteList.Length);
        if (i <= 0) i = 0;
        if (i >= spriteList.Length) i = spriteList.Length-1;
            animButton.sprite = spriteList[i];
        if (tr > 0)
        {
            tr -= Time.deltaTime;

        }
        else
        if (playerAnimator.GetBool("dead"))
        {
            // time grows only while deadkill plays; at 3 seconds it resets and the dead flag is
            // cleared.
            if (playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("deadkill") && hs.live >= 0)
            {
                time += Time.deltaTime;
                if (time >= 3f)
                {
                    time = 0;
                    playerAnimator.SetBool("dead", false);
                }
            }
        }
        }
    public void shootBulletOM(float modification)//speed mathemtiks
    {
        shootBullet(currentspeed * modification);
    }
    public void shootBullet(float speed)
    {
        kickspeed = speed;
        playerAnimator.SetBool("kick", true);
    }
    void shootBullets(Vector2 dir, float speed)
    {
        GameObject go = Instantiate(bulletPrefarb);
        go.transform.position = transform.position;
        // The impulse is direction times twice the speed; the side shots use the unnormalised
        // vectors (0.5, -1.5) and (0.5, 1.5).
        go.GetComponent<Rigidbody2D>().AddForce(dir * speed * 2, ForceMode2D.Impulse);
        go.GetComponent<movingBullet>().startY = transform.parent.position.y;
        // Damage is halved while the damageNO timer on hs is running.
        if (hs.halfAttack())
            go.GetComponent<colideBullet>().damage = bullet.bulletDesc.damage / 2;
        else
            go.GetComponent<colideBullet>().damage = bullet.bulletDesc.damage;
        go.GetComponent<colideBullet>().freezTime = bullet.freezTime;
    }


}
