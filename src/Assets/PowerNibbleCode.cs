using UnityEngine;

public class PowerNibbleCode : MonoBehaviour
{
    private Animator m_Animator;
    public int value = 1;
    // Start is called before the first frame update
    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();
        // Passed again every frame so runtime changes to value show in the animation.
        m_Animator.SetInteger("EnergyValue", value);
    }

    // Update is called once per frame
    void Update()
    {
        m_Animator.SetInteger("EnergyValue", value);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")){
            // Adds spell energy, which PlayerScript spends one per shot.
            GeneralScript.PlayerEnergy += value;
            Destroy(gameObject);
        }
    }
}
