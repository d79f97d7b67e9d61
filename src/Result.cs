using UnityEngine;

/// <summary>
/// No behaviour; the result image is switched on by GameManager.
/// </summary>
public class Result : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
