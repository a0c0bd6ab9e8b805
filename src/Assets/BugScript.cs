/*
 * Walks a sprite back and forth on a fixed timestep. It turns around when its trigger touches a
 * wall, another bug or the player, and each player contact costs one GeneralScript.health. Update
 * only mirrors the sprite to match the last horizontal step. A spell trigger clears hostile, and
 * the next FixedUpdate then switches the animator and starts the upward drift. HurtScript reads
 * getHostile to ignore such bugs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class BugScript : MonoBehaviour
{
    public float speed = 0.01f;
    private float gravity;
    private bool isOnGround;
    private bool isRight = true;
    private float xVelocity;
    private bool moveRight;
    private bool hostile;
    private Animator m_Animator;
    private SpriteRenderer renderer;

    // Start is called before the first frame update
    void Start()
    {
        moveRight = true;
        hostile = true;
        m_Animator = gameObject.GetComponent<Animator>();
        renderer = gameObject.GetComponent<SpriteRenderer>();
        m_Animator.SetBool("isHostile", true);
    }

    // Update is called once per frame
    void Update()
    {
        CheckIfRight();
    }

    private void FixedUpdate()
    {
        // Nothing sets hostile back to true, so from here on the bug rises 0.2 units every fixed
        // step while it keeps walking.
        if(hostile == false)
        {
            m_Animator.SetBool("isHostile",false);
            gravity = 0.2f;

        }
        if(moveRight)
        {
            // Inside FixedUpdate deltaTime is the fixed step: with a 0.02 s step and speed 0.01
            // the bug moves 0.0002 units per step.
            xVelocity = speed * Time.deltaTime;
        }
        else
        {
            xVelocity = (-speed) * Time.deltaTime;
        }
        transform.Translate(xVelocity, gravity, transform.position.z);
    }

    void CheckIfRight()
    {
        // A zero step keeps the previous facing.
        if (xVelocity > 0)
        {
            isRight = true;
        }
        else if (xVelocity < 0)
        {
            isRight = false;
        }
        renderer.flipX = !isRight;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        
        if (other.gameObject.CompareTag("Ground")){
            
            isOnGround = true;
        }
        if (other.gameObject.CompareTag("Player")){
            GeneralScript.health--;
            moveRight = !moveRight;
            
        }
        if (other.gameObject.CompareTag("Wall")||other.gameObject.CompareTag("Bugs"))
        {
            moveRight = !moveRight;
        }
        if(other.gameObject.CompareTag("Spell"))
        {
            hostile = false;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {

        
        if (other.gameObject.CompareTag("Ground")){
            
            isOnGround = false;
       }
       if (other.gameObject.CompareTag("Spell"))
        {
            hostile = false;
            print("mob not hostile");
        }
    }
    public bool getHostile()
    {
        return hostile;
    }
}
