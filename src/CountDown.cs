/*
 * Shows the GameManager countdown as two sprite digits; it reads the remaining seconds every frame
 * and hides itself once they reach zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {

    [SerializeField]
    private Sprite[] NumberList;
    [SerializeField]
    private GameObject[] Number;
    [SerializeField]
    private int number;


    void Start () {
        number = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().getCountDownTime();
    }

    // Update is called once per frame
    void Update () {
        number = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().getCountDownTime();
        if (number <= 0)
        {
            gameObject.active = false;
        }
        // NumberList is indexed by digit: 27 gives NumberList[2] and NumberList[7], and only
        // values 0 to 99 fit the two places.
        Number[0].GetComponent<SpriteRenderer>().sprite = NumberList[number / 10];
        Number[1].GetComponent<SpriteRenderer>().sprite = NumberList[number % 10];
    }
}
