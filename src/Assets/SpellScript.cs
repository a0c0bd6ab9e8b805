/*
 * Moves a spell projectile each fixed step with its own gravity and bounces it off ground
 * triggers. It is destroyed after timeLeft seconds and plays the hit animation for its final 0.3
 * s.
 */
using UnityEngine;

public class SpellScript : MonoBehaviour
{
    private float YVelocity;
    private bool isOnGround;
    public GameObject playerObject;
    public float XVelocity = 2;
    public float timeLeft = 3;
    private Animator m_Animator;
    // Start is called before the first frame update
    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();
        YVelocity = 0;
        isOnGround = false;
        // PlayerScript's 180-degree z rotation gives a quaternion z of 1, so a left shot is turned
        // back to unrotated and its speed negated, and it then travels left.
        if(transform.localRotation.z != 0)
        {
            transform.Rotate(0.0f, 0.0f, 180.0f, Space.World);
            XVelocity = -XVelocity;
        }
    }

    void FixedUpdate()
    {

        YVelocity -= 9.81f * Time.deltaTime*Time.deltaTime;
        
        transform.Translate(XVelocity,YVelocity, transform.position.z);
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            Destroy(gameObject);
        }
        else if(timeLeft <= 0.3)
        {
            m_Animator.SetBool("HitsBug",true);
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Ground"))
        {
            isOnGround = true;
            YVelocity = -YVelocity;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.CompareTag("Ground"))
        {
            isOnGround = false;
        }
        
        if (other.gameObject.CompareTag("Bugs"))
       {
           // Leaving a bug flips and doubles the vertical speed and cuts the remaining life to 0.3
           // s.
           YVelocity= -(YVelocity*2);
           m_Animator.SetBool("HitsBug",true);
           timeLeft = 0.3f;
       }
    }
    
}
