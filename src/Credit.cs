using UnityEngine;

public class Credit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown("space"))
        {
            // Space returns to stage select; this is the only input handled here.
            Application.LoadLevel("StageSelect");
        }
    }
}
