/*
 * Drives an enemy through a timed cycle of wandering, attacking and cooling down. Start, or either
 * update loop, first picks a random target point inside fon's collider bounds. After that,
 * FixedUpdate walks toward the target in the OFF state and switches to SHOOT once the cooldown tr
 * has run out. Update counts down tr, timeShoot and the boss minigun timer, and moves the state
 * from SHOOT to RELEASED and back to OFF. Death, pause, freeze and externally driven walking each
 * cut the loop short.
 */
using UnityEngine;

public class MovingAi : MonoBehaviour {

    private Rigidbody2D rb2d;
    public Vector2 velocity = Vector2.zero;
    public AutoCamera camera;
    public GameObject world;
    /// <summary>
    /// Stays false until updatePosMap has run, and until then both update loops do nothing else.
    /// </summary>
    bool isDone;
    public GameObject player { get; private set; }
    public HealthSystemAI hs;
    public float moveSpeed;
    float time;
    /// <summary>
    /// tr is the cooldown in seconds and starts at 3, so a new enemy wanders for three seconds
    /// before its first attack.
    /// </summary>
    [SerializeField]
    float tr;
    float timeShoot;

    Animator animator;
    public GameObject coins;
    public int price = 10;
    private GameObject maneken;
    public bool moving;
    public Vector3 posEnd;
    public bool isWalkedTo;
    public bool isMage;
    public float timesMinigun;
    public float maxTimeMinigun = 5;
    public bool isBoss;
    public bool isOrc;
    /// <summary>
    /// The cooldown that is set after an attack ends with no minigun time left.
    /// </summary>
    public float released = 1;
    public bool isFar = true; // стреляет издалека?
    public STATE state { get; private set; }
    void Start () {
        tr = 3;

        player = GameObject.Find("player");
        rb2d = GetComponent<Rigidbody2D>();
        hs = GetComponent<HealthSystemAI>();
        animator = GetComponent<Animator>();
        animator.SetBool("dead",false);
        camera = Camera.main.GetComponent<AutoCamera>();
        if (camera && camera.fon)
        {
            world = camera.fon;
            updatePosMap();
        }
    }

    public Vector3 posMap = new Vector3(0, 0);
    void OnAnimatorMove()
    {

    }
    public enum STATE
    {
        OFF,
        ON,
        SHOOT,
        RELEASED
    }
    public void changeWalked(bool isWalkedTo)
    {
        this.isWalkedTo = isWalkedTo;
    }
    void Update() {
        if (!isDone)
        {
            camera = Camera.main.GetComponent<AutoCamera>();
            if (camera && camera.fon)
            {
                world = camera.fon;
                updatePosMap();
            }
            return;
        }
        if(isWalkedTo)
        {
            // While isWalkedTo is set, the velocity comes from the public velocity field and no AI
            // runs.
            rb2d.velocity = velocity;
            animator.SetBool("walking", rb2d.velocity != Vector2.zero);
            return;
        }
        

        if (MenuSystem.isPause || !player.GetComponent<moving>().isLife(isMage))
        {
            rb2d.velocity = new Vector2(0, 0); return;
        }
        animator.SetBool("walking", rb2d.velocity != Vector2.zero);
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (maneken == null)
        {
            maneken = GameObject.FindGameObjectWithTag("maneken");
        }
        // On death the enemy stops moving. Once the deadkill animation state has been showing for
        // two seconds in total, it drops coins worth price, raises the dead event and destroys
        // itself.
        if (animator.GetBool("dead"))
        {
            rb2d.velocity = new Vector3(0, 0);
            this.moving = rb2d.velocity != Vector2.zero;
            if (stateInfo.IsName("deadkill"))
            {
                time += Time.deltaTime;

                if(time >= 2)
                {
                    CoinsSystem cs = Instantiate(coins, transform.position, Quaternion.identity).GetComponent<CoinsSystem>();
                    cs.money = price;
                    GetComponent<HealthSystemAI>().dead.Invoke();
                    Destroy(transform.gameObject);

                }
            }
            return;
        }
        if (hs.getFreeze())
        {
            return;
            
        }
        // In the cooldown phase the minigun timer drains only while it is at least 0.1. Once it is
        // at zero or below, the state returns to OFF.
        if (tr > 0)
        {
            if (rb2d.velocity.x == 0 && timesMinigun <= 0)
            {
            }
            else if(timesMinigun >= 0.1f)
                timesMinigun -= Time.deltaTime;
            if (timesMinigun <= 0)
            {
                state = STATE.OFF;
            }

            tr -= Time.deltaTime;
                this.moving = rb2d.velocity != Vector2.zero;
            animator.SetBool("walking", moving);
            return;
        }
        // Attack wind-up: the enemy holds still until timeShoot, which FixedUpdate sets to 0.5,
        // runs out. A boss with maxTimeMinigun above zero then loads the minigun timer.
        if(state == STATE.SHOOT && player.GetComponent<moving>().isLife(false))
        {
            rb2d.velocity = new Vector3(0, 0);
            this.moving = rb2d.velocity != Vector2.zero;
            timeShoot -= Time.deltaTime;
            if (timeShoot <= 0)
            {
                if (isBoss&&maxTimeMinigun>0)
                {
                    timesMinigun = maxTimeMinigun;
                }
                state = STATE.RELEASED;
               
            }
        }
        else if(state == STATE.RELEASED)
        {
            // The attack triggers kick and picks the next cooldown. While minigun time is left, tr
            // is 0.5, so a boss with maxTimeMinigun 5 kicks about every half second for five
            // seconds. After that it falls back to OFF with tr set to released.
            rb2d.velocity = new Vector3(0, 0);
            if (timesMinigun <= 0)
            {
                state = STATE.OFF;
            }
            else
            {
                timesMinigun -= Time.deltaTime;
            }
            this.moving = false;
            timeShoot =0;
            animator.SetBool("kick", true);
            if (timesMinigun <= 0)
            {
                tr = released;
            }
            else
            {
                tr = 0.5f;
            }
            
        }
        animator.SetBool("walking", moving);

     }
    public void FixedUpdate()
    {
        if (!isDone)
        {
            camera = Camera.main.GetComponent<AutoCamera>();
            if (camera && camera.fon)
            {
                world = camera.fon;
                updatePosMap();
            }
            return;
        }
        if (isWalkedTo)
        {
            
            animator.speed = 1;
            return;
        }
        if (hs.getFreeze())
        {
            return;
        }
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // Pausing freezes the animator, and its speed is set back to 1 on the first step after the
        // pause ends.
        if (MenuSystem.isPause)
        {
            animator.speed = 0;
            return;
        }else if(animator.speed == 0)
        {
            animator.speed = 1;
        }
        // posEnd follows the player, or the maneken object once Update has found one.
        posEnd = player.transform.position;
        if(maneken!=null)
        {
            posEnd = maneken.transform.position;
        }

        if (state == STATE.OFF)
        {
            // Wandering runs only in the idle or walk animation states. Each axis compares
            // positions truncated to tenths, so the enemy counts as arrived anywhere in the same
            // 0.1 band: x 1.23 against 1.27 gives 12 and 12, and horizontal motion stops.
            if (stateInfo.IsName("idle") ||stateInfo.IsName("walk")) { 
            if ((int)(gameObject.transform.position.x*10) < (int)(posMap.x * 10))
            {
                    rb2d.velocity = new Vector3(moveSpeed, 0);
                    this.moving = true;
                
            }
            else
            {
                    if ((int)(gameObject.transform.position.x * 10) > (int)(posMap.x* 10))
                    {
                        rb2d.velocity = new Vector3(-moveSpeed , 0);
                        this.moving = true;

                    }
                    else
                    {
                        rb2d.velocity = new Vector3(0, 0);
                        this.moving = false;
                    }
                }
                // The y step keeps the x velocity chosen above, so the two axes combine into
                // diagonal movement.
                if ((int)(gameObject.transform.position.y * 10) > (int)(posMap.y * 10))
            {
                    rb2d.velocity = new Vector3(rb2d.velocity.x, -moveSpeed);
                    this.moving = true;
                }
                else if ((int)(transform.position.y*10) < (int)(posMap.y*10))
                {
                    rb2d.velocity = new Vector2(rb2d.velocity.x, moveSpeed);
                    this.moving = true;

                }
                else
                {
                    rb2d.velocity = new Vector3(rb2d.velocity.x, 0);
                }

                // Tints the sprite green while either of these hs checks is true, and white
                // otherwise.
                if (hs.StopAttack()|| hs.halfAttack())
                {
                    GetComponent<SpriteRenderer>().color = new Color(0f,1f,0f);

                }
                else
                {
                    GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);

                }
                // Wandering goes on during the cooldown. Once tr reaches zero, the enemy picks a
                // new random target, stops and starts the wind-up.
                if (!hs.StopAttack()&&tr<=0)
                {
                    updatePosMap();

                    rb2d.velocity = new Vector2(0f, 0f); //остановка
                    state = STATE.SHOOT;
                    this.moving = false;
                    timeShoot =0.5f;
                }
            }
        }

    }
    /// <summary>
    /// Picks a uniformly random point at z 0 inside fon's collider bounds and marks setup as done.
    /// camera must already hold an AutoCamera.
    /// </summary>
    public void updatePosMap()
    {
        Bounds bounds = camera.getBounds();
        Vector3 min = bounds.min;
        Vector3 max = bounds.max;

        posMap = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y));
        isDone = true;
    }
}
