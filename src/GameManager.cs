using UnityEngine;

public class GameManager : MonoBehaviour {
    [SerializeField]
    private int state;
    [SerializeField]
    private float time;
    [SerializeField]
    private float MaxCountDownTime = 30;
    [SerializeField]
    private GameObject resultImage;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        CountDown();
        Dead();
        Result();

        // Z forces state 4, which reloads the level on the next frame.
        if (Input.GetKeyDown(KeyCode.Z))
        {
            state = 4;
        }
        if(Input.GetKeyDown(KeyCode.M))
        {
            Application.LoadLevel("StageSelect");
        }
	}

    void CountDown()
    {
        if (state != 1)
        {
            return;
        }

        time += 1.0f * Time.deltaTime;
        // When the timer expires, the girl switches from her initial wait to StateMove.
        if (time >= MaxCountDownTime)
        {
            state = 2;
            GameObject obj = GameObject.FindWithTag("Girl");
            if (obj != null)
            {
                GirlAI ai = obj.GetComponent<GirlAI>();
                if (ai != null)
                {
                    ai.ChangeState(new StateMove());
                }
            }
        }
    }

    void Dead()
    {
        if (state != 4)
        {
            return;
        }
        // Reloads on every frame while state stays 4; loading the level creates a new manager.
        Application.LoadLevel(Application.loadedLevelName);
    }

    void Result()
    {
        if (state != 3)
        {
            return;
        }
        resultImage.active = true;
    }

    //フェードが終わったことの受け取り
    public void GameStart()
    {
        state = 1;
    }

    public void Goal()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("MenuFade");
        // Goal sets state 3 and starts the MenuFade fade-out; an object with the MenuFade tag must
        // exist.
        state = 3;
        obj.GetComponent<Fade>().isFade = true;
    }
    
    public void PlayerDead()
    {
        state = 4;
    }

    public int getCountDownTime()
    {
        // Each part is truncated separately. Example: 30 - (int)12.7 gives 18.
        return (int)MaxCountDownTime - (int)time;
    }
}
