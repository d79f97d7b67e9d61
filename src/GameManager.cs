using UnityEngine;

public class GameManager : MonoBehaviour {
    [SerializeField]
    private GameMode state;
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

        // Z forces Dead, which reloads the level on the next frame.
        if (Input.GetKeyDown(KeyCode.Z))
        {
            state = GameMode.Dead;
        }
        if(Input.GetKeyDown(KeyCode.M))
        {
            Application.LoadLevel("StageSelect");
        }
	}

    void CountDown()
    {
        if (state != GameMode.Start)
        {
            return;
        }

        time += 1.0f * Time.deltaTime;
        // When the timer expires, the girl switches from her initial wait to StateMove.
        if (time >= MaxCountDownTime)
        {
            state = GameMode.Play;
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
        if (state != GameMode.Dead)
        {
            return;
        }
        // Reloads on every frame while state stays Dead; loading the level creates a new manager.
        Application.LoadLevel(Application.loadedLevelName);
    }

    void Result()
    {
        if (state != GameMode.Goal)
        {
            return;
        }
        resultImage.active = true;
    }

    //フェードが終わったことの受け取り
    public void GameStart()
    {
        state = GameMode.Start;
    }

    public void Goal()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("MenuFade");
        // It sets state Goal and starts the MenuFade fade-out; an object with the MenuFade tag must
        // exist.
        state = GameMode.Goal;
        obj.GetComponent<Fade>().isFade = true;
    }
    
    public void PlayerDead()
    {
        state = GameMode.Dead;
    }

    public int getCountDownTime()
    {
        // Each part is truncated separately. Example: 30 - (int)12.7 gives 18.
        return (int)MaxCountDownTime - (int)time;
    }
}
