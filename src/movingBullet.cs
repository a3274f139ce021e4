/*
 * Steers a projectile each frame and spins it one degree per frame. Non-falling player shots are
 * reshaped to speed 15 horizontally and 10 vertically along their current direction. AI shots keep
 * their physics velocity. Falling shots fly until they drop to startY, where they are pinned at
 * that height, marked stopped in colideBullet, and this component disables itself.
 */
using UnityEngine;

public class movingBullet : MonoBehaviour
{
    public float startY;
    public bool isFall;
    public Vector2 velocity;
    // Start is called before the first frame update
    void Start()
    {
        AIbullet = GetComponent<colideBullet>().AIbullet;
    }
    public bool AIbullet;
    // Update is called once per frame
    void Update()
    {
        velocity = GetComponent<Rigidbody2D>().velocity;
        if (!isFall)
        {
            float x = GetComponent<Rigidbody2D>().velocity.normalized.x;
            float y = GetComponent<Rigidbody2D>().velocity.normalized.y;
            if (AIbullet)
            {

            }
            else
            {
                // For example, velocity (3, 4) normalizes to (0.6, 0.8) and becomes (9, 8).
                GetComponent<Rigidbody2D>().velocity = new Vector2(15f * x, 10f * y);
            }
        }
        else
        {
            if(transform.position.y <= startY)
            {
                GetComponent<Animator>().SetBool("fall", true);
 
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                GetComponent<Rigidbody2D>().isKinematic = true;
                print("test");
                transform.position = new Vector3(transform.position.x, startY, transform.position.z);
                GetComponent<Rigidbody2D>().gravityScale = 0f;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
                GetComponent<colideBullet>().isStop = true;
                enabled = false;
            }
        }

        transform.Rotate(new Vector3(0, 0, 1));
    }
}
