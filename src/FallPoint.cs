/*
 * Ends the run when the player or the girl drops below this object's height; both are looked up by
 * tag every frame.
 */
using UnityEngine;

public class FallPoint : MonoBehaviour
{
    private GameObject player;
    private GameObject girl;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        girl = GameObject.FindGameObjectWithTag("Girl");

        if (player != null)
        {
            if (player.transform.position.y < this.transform.position.y)
            {
                // This is called on every frame the object stays below, but PlayerDead only sets
                // GameManager to Dead, so repeated calls change nothing more.
                GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().PlayerDead();
            }
        }

        if (girl != null)
        {
            if (girl.transform.position.y < this.transform.position.y)
            {
                GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().PlayerDead();
            }
        }
    }
}
