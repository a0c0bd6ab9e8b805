/*
 * Gives each bit pickup a value taken from GeneralScript's remaining zero count, and adds to
 * bitScore when the player touches it.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour
{
    int bitValue;
    private Animator bitAnimator;
    // Start is called before the first frame update
    void Start()
    {
        bitAnimator = gameObject.GetComponent<Animator>();
        print(""+GeneralScript.tempzeros+" "+GeneralScript.tempones);
        // Each pickup claims a zero until tempzeros reaches 0, and every later pickup becomes a 1;
        // tempones is never decreased.
        if(GeneralScript.tempzeros > 0)
        {
            bitValue = 0;
            GeneralScript.tempzeros -= 1;
        }
        else
        {
            bitValue = 1;
        }
        print(bitValue);
        if(bitValue == 1)
        {
            bitAnimator.SetBool("Val", true);
        } 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")){
            GeneralScript.bitScore += 1;
            Destroy(gameObject);
        }
    }
}
