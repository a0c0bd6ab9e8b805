using UnityEngine;


public class CameraScript : MonoBehaviour
{
    public GameObject playerObject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The camera follows the player on x and y. z stays at -10 so it sits in front of the
        // sprites at z 0.
        Vector3 position = new Vector3(playerObject.transform.position.x,playerObject.transform.position.y,-10);
        transform.position = position;
    }
}
