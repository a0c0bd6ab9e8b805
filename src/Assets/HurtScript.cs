/*
 * Draws one heart per life as children of the camera and removes one when a hostile bug's trigger
 * touches the player, at most once per iframes seconds. Losing the last life loads build scene 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HurtScript : MonoBehaviour
{

    private Animator m_Animator;

    private SpriteRenderer renderer;

    public int lives;
    public GameObject heartPrefab;
    public float iframes;
    public float lastTimeHurt;

    public Transform camera;
    List<GameObject> hearts = new List<GameObject>();
    // Start is called before the first frame update

    void Start()
    {
        lastTimeHurt = 0;
        iframes = 0.5f;
        lives = 3;
        m_Animator = gameObject.GetComponent<Animator>();
        renderer = gameObject.GetComponent<SpriteRenderer>();

        for(int i = 0; i < lives; i++)
        {
            Vector3 parentPos = Camera.main.ViewportToWorldPoint(new Vector3( 0, 1, 10f ));
            GameObject heart = Instantiate(heartPrefab, parentPos, Quaternion.Euler(new Vector3(0, 0, 0)));

            heart.transform.SetParent(camera);
            // For i from 0 to 2 the hearts sit at local x -8, -7 and -6, one unit apart.
            heart.transform.localPosition = new Vector3(-8f,4f,10);
            heart.transform.localPosition = heart.transform.localPosition + new Vector3(i,0f,0f);
            hearts.Add(heart);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Bugs that BugScript has made non-hostile pass through without cost, and hits within 0.5
        // s of the last one are ignored.
        if (other.gameObject.CompareTag("Bugs")&& other.gameObject.GetComponent<BugScript>().getHostile()&& Time.time>lastTimeHurt+iframes){
            lives -= 1;
            // lives is decremented first so that it indexes the last remaining heart: going from 3
            // lives destroys hearts[2].
            Destroy(hearts[lives]);
            if(lives <= 0)
            {
                SceneManager.LoadScene(1);
            }
            lastTimeHurt = Time.time;
        }
    }
}
