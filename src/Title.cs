/*
 * Title screen: Space or Enter starts the fade-out, and the stage menu loads once the fade image
 * is fully opaque.
 */
using UnityEngine;

public class Title : MonoBehaviour {
    [SerializeField]
    private GameObject fade;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Color col = fade.GetComponent<UnityEngine.UI.Image>().color;
        if (col.a < 0f) {
            return;
        }

		if (Input.GetKeyDown(KeyCode.Space)|| Input.GetKeyDown(KeyCode.Return))
        {
            fade.GetComponent<Fade>().isFade = true ;
        }
        // Both conditions are needed, so a fully dark image alone does not leave the title.
        if (fade.GetComponent<UnityEngine.UI.Image>().color.a >= 1 && fade.GetComponent<Fade>().isFade)
        {
            Application.LoadLevel("StageSelect");
        }
	}
}
