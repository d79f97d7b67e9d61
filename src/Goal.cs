using UnityEngine;

public class Goal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other) {
        // Only the girl reaching this trigger counts as a goal.
        if (other.tag != "Girl") {
            return;
        }

        GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().Goal();
    }
}
