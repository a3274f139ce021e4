/*
 * Moves the player from joystick input. onDragTrue, called each frame while the knob is held, sets
 * the velocity, plays the walking sound and raises drag. Update consumes drag and stops the body
 * on the first frame without input. While isWalkedTo is set, the scripted velocity replaces
 * joystick control.
 */
using UnityEngine;
using UnityEngine.UI;

public class moving : MonoBehaviour
{
    public float startY;
    public float endY;
    public float scale;
    public float startScale;
    public float speed;

    private Rigidbody2D rb2d;
    private Animator animator;
    private bool drag;
    public HealthSystem hs;
    public renderSpace rs;
    
    public AudioSource src;
    public AudioClip movingSound;
    const bool isSmoth = false;
    public bool canMove = true;
    public bool isWalkedTo;
    public Vector2 velocity = Vector2.zero;
    public bool isFire;
    Vector2 delta;
    /// <summary>
    /// Returns false when the player is dead or in the "revange" state, or when frozen while isMage
    /// is true.
    /// </summary>
    public bool isLife( bool isMage =false)
    {
        return !animator.GetBool("dead") && !animator.GetCurrentAnimatorStateInfo(0).IsName("revange") && !(hs.getFreeze() && isMage);
    }
    void Start()
    {
        // The inspector scale is multiplied by the span endY - startY; for example, 0.1 with a
        // span from 2 to 6 becomes 0.4.
        scale = (endY - startY) * scale;
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        animator.SetBool("fire", isFire);

    }
    
    public void onDragTrue(Vector3 delta)
    {

        if (MenuSystem.isPause)
        {
            return;
        }
    drag = true;
        if (!isLife())
            return;
        if (hs.getFreeze())
            return;
        if (!src.isPlaying)
        {

            src.clip = movingSound;
            src.Play();
        }
        // Each axis snaps to -1, 0 or 1 with a 0.2 dead zone. For example, delta (0.5, -0.1)
        // becomes (1, 0) and velocity (4.5, 0), while (1, 1) gives (4.5, 4.5).
        if (delta.x > 0.2) { delta.x = 1; }
        else if (delta.x < -0.2) { delta.x = -1; }
        else { delta.x = 0; }
        if (delta.y > 0.2) { delta.y = 1; }
        else if (delta.y < -0.2) { delta.y = -1; }
        else { delta.y = 0; }
    
        rb2d.velocity = delta*4.5f;
        
            animator.SetBool("walking", true);


    }
    
    // Update is called once per frame
    void Update()
    {
        if (isWalkedTo)
        {
            rb2d.velocity = velocity;
            animator.SetBool("kick2", false);
            animator.SetBool("walking", rb2d.velocity != Vector2.zero);

        }
        else
        {
            animator.SetBool("walking", drag);
            
            animator.SetBool("freeze", hs.getFreeze());
            if (!drag)
            {
                GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
                rb2d.velocity = Vector2.zero;
            }
            else
            {
                drag = false;
            }
        }



    }
}
