/*
 * Moves the player on a fixed timestep with its own gravity and jumping, fires spells that cost
 * GeneralScript energy, and handles respawn, checkpoints and level exit through triggers. Each
 * frame, Update sets the animator and then, through CheckIfRight, raycasts for walls, ceiling and
 * ground. Those casts set touchWall, touchWallRight and isOnGround, and they may zero the
 * velocities that FixedUpdate reads and integrates next.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    // Start is called before the first frame update
    public float gravity = -9.81f;
    public float jumpMultiplyer = 12f; 
    public float speed = 12f;
    private bool isOnGround;
    private bool isRight = true;
    private float xVelocity;
    private float yVelocity;
    private float moveHorizontal;
    private Animator m_Animator;
    private SpriteRenderer renderer;

    public GameObject SpellObj;
    float shootCooldown;
    private bool touchWall;
    private bool touchWallRight;
    private Vector3 checkPoint;
    void Start()
    {
        checkPoint = new Vector3(-10,1,0);
        touchWallRight = false;
        touchWall = false;
        isOnGround = false;
        xVelocity = 0f;
        yVelocity  = 0f; 
        moveHorizontal = 0;
        m_Animator = gameObject.GetComponent<Animator>();
        renderer = gameObject.GetComponent<SpriteRenderer>();
        shootCooldown = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        m_Animator.SetBool("Jumping", !isOnGround);
        
        if (xVelocity == 0)
        {
            m_Animator.SetBool("isWalking",false);
        }
        else
        {
            m_Animator.SetBool("isWalking", true);
        }

        CheckIfRight();
    }

    void FixedUpdate()
    {
        if(isOnGround == false)
        {
            // Velocity is stored in units per step, which is why dt is squared: -9.81 with a 0.02
            // s step adds -0.003924 per step.
            yVelocity += gravity * Time.deltaTime * Time.deltaTime;
        }
        float whichWall = 1;
        if (touchWallRight == false)
        {
            whichWall = -1;
        }
        // This uses the input read in the previous step, because moveHorizontal is only refreshed
        // below.
        xVelocity = speed * Time.deltaTime * moveHorizontal;
        // Motion is blocked only toward the side of the wall last touched, so the player can still
        // walk away from it.
        if (touchWall && Mathf.Sign(whichWall) == Mathf.Sign(moveHorizontal))
        {          
            xVelocity = 0;
        }
        moveHorizontal = Input.GetAxis("Horizontal"); 
        if((Input.GetKey(KeyCode.UpArrow)&& isOnGround == true) ||(Input.GetKey(KeyCode.W)&& isOnGround == true) )
        {
            // With the default multiplier a jump sets 0.008 × 12 = 0.096 units per step.
            yVelocity = 0.008f * jumpMultiplyer;
        }
        if(Input.GetKey (KeyCode.Space)&& shootCooldown <=0f && GeneralScript.PlayerEnergy > 0 && !PauseMenu.isPaused)
        {
            Vector3 parentPos;
            if(isRight == true)
            {
                parentPos = new Vector3( transform.position.x +1, transform.position.y, 0);
                Instantiate(SpellObj , parentPos , Quaternion.Euler(new Vector3(0, 0, 0)));
            }
            else
            {
                // A left-facing spell spawns one unit to the left with a 180-degree rotation,
                // which SpellScript reads to reverse its direction.
                parentPos = new Vector3( transform.position.x -1, transform.position.y, 0);
                Instantiate(SpellObj , parentPos , Quaternion.Euler(new Vector3(0, 0, 180)));
            }
            GeneralScript.PlayerEnergy -= 1;
            // The cooldown is counted down by deltaTime below, so shots come at most every 0.5 s.
            shootCooldown = 0.5f;
        }
        if(shootCooldown > 0f)
        {
            shootCooldown -= Time.deltaTime;
        }
       
        transform.Translate(new Vector3(xVelocity,yVelocity,0));
    }
    void CheckIfRight()
    {
        // A zero step keeps the current facing, and IfWalled uses that facing to choose its ray
        // direction.
        if (xVelocity > 0)
        {
            isRight = true;
        }
        else if (xVelocity < 0)
        {
             isRight = false;
        }
        renderer.flipX = !isRight;

        IfWalled();
        IfGrounded();
    }

    void IfWalled()
    {
        int wallMask = LayerMask.GetMask("Ground + Wall");
        float whichWall = 1;
        
        if (isRight == false)
        {
            whichWall = -1;
        }

        // Three rays of length 0.9 point toward the facing side, starting 1 unit below, at, and
        // 0.2 above the pivot, to catch walls at foot, body and head height.
        RaycastHit2D hit1 = Physics2D.Raycast(transform.position - new Vector3(0f, 1f, 0f), Vector2.right * whichWall, 0.9f, wallMask);

        RaycastHit2D hit2 = Physics2D.Raycast(transform.position + new Vector3(0f, 0.2f, 0f), Vector2.right * whichWall, 0.9f, wallMask);

        RaycastHit2D hit3 = Physics2D.Raycast(transform.position, Vector2.right * whichWall, 0.9f, wallMask);
        
        // An upward ray catches ceilings, and a hit pushes the player down at 0.01 units per step.
        RaycastHit2D hit4 = Physics2D.Raycast(transform.position + new Vector3(0f, 0.2f, 0f), Vector2.up, 0.9f, wallMask);
        Debug.DrawRay(transform.position +new Vector3(0f, 0.2f, 0f), Vector2.up, Color.red, 0.9f);
        
        if (hit1.collider || hit2.collider || hit3.collider)
        {
            touchWallRight = isRight;
            xVelocity = 0;
            touchWall = true;
        }
        else
        {
            touchWall = false;
        }
        if (hit4.collider)
        {
            touchWallRight = isRight;
            yVelocity = -0.01f;
            touchWall = true;
        }
    }

    void IfGrounded()
    {
        int wallMask = LayerMask.GetMask("Ground + Wall");
        float whichWall = 1;
        
        if (isRight == false)
        {
            whichWall = -1;
        }
        
        // Two downward rays of length 0.277 start at the feet, one at the centre and one 0.7 to
        // the left, so standing near a ledge edge still counts as ground.
        RaycastHit2D hit1 = Physics2D.Raycast(transform.position - new Vector3(0f, 1f, 0f), Vector2.down, 0.277f, wallMask);

        RaycastHit2D hit2 = Physics2D.Raycast(transform.position - new Vector3(0.7f, 1f, 0f), Vector2.down, 0.277f, wallMask);

        Debug.DrawRay(transform.position - new Vector3((0.7f*-whichWall), 1f, 0f), (Vector2.down * 0.277f), Color.red);


        if (hit1.collider || hit2.collider)
        {
            // Landing throws away the accumulated fall speed.
            yVelocity=0f; 
            isOnGround = true;
        }
        else
        {
            isOnGround = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Falling out returns the player to the last checkpoint, which starts at (-10, 1, 0).
        if (other.gameObject.CompareTag("FallBox")){
            transform.position = checkPoint;
        }
        if (other.gameObject.CompareTag("CheckPoint")){
            checkPoint = new Vector3(other.transform.position.x, other.transform.position.y, 0);
            print("checkPoint");
        }
        if (other.gameObject.CompareTag("End"))
        {
            // Reaching the end loads the next scene in build order.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
        }
    }
    public Vector3 getCheckpoint()
    {
        return checkPoint;
    }
}
