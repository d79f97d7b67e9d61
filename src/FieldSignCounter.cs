/*
 * Counts the BaseTrafficSign components in the scene every frame.
 */
using UnityEngine;

public class FieldSignCounter : MonoBehaviour {
    private BaseTrafficSign t;
    public int _currentSignNumber;
    public int _maxSignNumber = 5;

    void Start () {
        // The added component only supplies the type to count, and it is counted as well.
        t = gameObject.AddComponent<BaseTrafficSign>();
    }

    // Update is called once per frame
    void Update () {
        _currentSignNumber = FindObjectsOfType(t.GetType()).Length;
    }
}
