using UnityEngine;

public class Move : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves one unit per frame, not per second, so speed depends on frame rate.
        this.transform.position += new Vector3(1.0f, 0, 0);
    }
}
