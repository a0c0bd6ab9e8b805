/*
 * Bobs an object up and down along a sine of accumulated time and sets its animator's hostility
 * flag. The random start phase keeps instances out of step with each other.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveUpDown : MonoBehaviour
{
    float time;
    public bool isHostile;
    private Animator m_Animator;
    // Start is called before the first frame update
    void Start()
    {
        time = Random.Range(0f,2f);
        m_Animator = gameObject.GetComponent<Animator>();
        m_Animator.SetBool("IsHostile",isHostile);
    }

    void FixedUpdate()
    {
        time += Time.deltaTime;
        transform.Translate(new Vector3(0,Mathf.Sin(time)/60,0));
    }
}
