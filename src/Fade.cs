using UnityEngine;

public class Fade : MonoBehaviour {
    // フェードの状態
    public bool isFade;
    [SerializeField]
    private GameObject gameManager;
    private float time;


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha reaches its target after 1 / 0.8 = 1.25 s. time is not reset when isFade flips, so
        // a fade-out started late jumps straight to full black.
        time += 0.8f * Time.deltaTime;
        if (!isFade)
        {
            Color color = gameObject.GetComponent<UnityEngine.UI.Image>().color;
            if (color.a > 0f)
            {
                // GameStart is called on every frame while fading in, and each call sets state
                // Start again.
                gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, Mathf.Lerp(1, 0, time));
                if(gameManager != null)
                    gameManager.GetComponent<GameManager>().GameStart();
            }
        }
        if (isFade) {
            // Fade-out continues until alpha reaches 1; Title waits for this before loading the
            // next scene.
            if(gameObject.GetComponent<UnityEngine.UI.Image>().color.a< 1f)
                gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, Mathf.Lerp(0f, 1f, time));

        }
    }
}
