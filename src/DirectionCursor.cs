/*
 * Bobs the object up and down along its own up axis.
 */
using UnityEngine;

public class DirectionCursor : MonoBehaviour {
    private const float WAVE_CYCLE = 0.5f;
    private const float WAVE_RATE = Mathf.PI * 4;

    private float count;

    void Start () {
        count = WAVE_CYCLE / 2; 
    }

    void Update () {
        Vector3 nextPos = transform.up;
        // With count cycling through 0 to 0.5 s, sin(count·4π) makes one full wave per cycle;
        // starting at 0.25 s, the offset begins at zero.
        nextPos *= Mathf.Sin(count * WAVE_RATE) / 100 / 2;
        transform.position += nextPos;
        count = (count + Time.deltaTime) % WAVE_CYCLE;
    }
}
