/*
 * Stage menu: the arrow keys move a clamped selection, the selected entry is enlarged, and Space
 * or Enter stores the choice and loads the play scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageSelect : MonoBehaviour {
    [SerializeField]
    private GameObject[] List;
    private int number;
    [SerializeField]
    private GameObject fade;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (fade.GetComponent<UnityEngine.UI.Image>().color.a < 0f) {
            return;
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            number++;

            // The selection stays within 0 to List.Length - 1 and does not wrap.
            if (number >= List.Length)
                number = List.Length - 1;
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            number--;

            if (number <= 0)
                number = 0;
        }

        for (int i = 0; i < List.Length; i++)
        {
            if (i == number)
                List[i].transform.localScale = new Vector3(1.1f, 1.1f, 1f);
            else
                List[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)) {
            // Stage numbers start at 1, so index 2 makes StageGenerator read Stage3.txt; every
            // stage uses the scene named Stage1.
            BaseScripts.getInstance().generateStageNumber = number + 1;
            Application.LoadLevel("Stage1");
        }
    }
}
