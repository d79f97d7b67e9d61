/*
 * Wandering character with two state slots. While state is StateMove, its own Update is skipped
 * and a randomly chosen stateTop drives the character, picked anew every one to four seconds. Any
 * other state, such as the turn after a bump or the StateEternalWait set by a BoarTrafficSign,
 * runs alone. Contact with the girl or the player tells GameManager the player is dead.
 */
using UnityEngine;

public class BoarAI : BaseCharacter {
    protected StateBase stateTop;
    /// <summary>
    /// Time.time at which UpdateWander next picks a stateTop; it starts at zero, so the first frame
    /// picks at once.
    /// </summary>
    private float choiceNextStateSecond;

    protected override void Start() {
        base.Start();
        // Replaces the StateEternalWait set by base.Start, so wandering begins on the first frame.
        ChangeState(new StateMove());
        ChangeStateTop(new StateMove());
    }

    public void ChangeStateTop(StateBase newState) {
        if (stateTop != null) {
            stateTop.MyFinalize();
        }

        stateTop = newState;
        stateTop.ai = this;
        stateTop.Initialize();
    }

    private void ChoiceNextState() {
        // Integer Random.Range excludes its maximum, so the delay is 1 to 4 whole seconds and the
        // switch below gets one of the five cases 0 to 4.
        choiceNextStateSecond = Time.time + Random.Range(1, 5);

        switch (Random.Range(0, 5)) {
            case 0:
                ChangeStateTop(new StateMove());
                break;
            case 1:
                ChangeStateTop(new StateRotate180());
                break;
            case 2:
                ChangeStateTop(new StateRotateLeft90());
                break;
            case 3:
                ChangeStateTop(new StateRotateRight90());
                break;
            case 4:
                ChangeStateTop(new StateWait());
                break;
        }
        Debug.Log("set" + stateTop);
    }

    protected override void Update() {
        if (state.GetType() != typeof(StateMove)) {
            state.Update();
        }
        else {
            UpdateWander();
            stateTop.Update();
        }

        controller.SimpleMove(moveVector);
        animator.SetFloat("MoveDistance", moveVector.magnitude);
    }

    private void UpdateWander() {
        if (choiceNextStateSecond > Time.time) {
            return;
        }
        ChoiceNextState();
    }

    private void OnTriggerEnter(Collider collider) {
        if (state == null) {
            return;
        }

        // Ignores colliders that belong to its own hierarchy.
        if (collider.transform.root == transform) {
            return;
        }

        // 待機状態ならば見つかってないので抜ける
        if (state.GetType() == typeof(StateEternalWait)) {
            return;
        }

        GirlAI foundCompornent = collider.gameObject.GetComponent<GirlAI>();
        Player found = collider.gameObject.GetComponent<Player>();
        // Touching the girl or the player kills her: it sets GameManager to state Dead.
        if (foundCompornent != null || found != null) {
            GameManager gm = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
            gm.PlayerDead();
            return;
        }

        // もし標識に当たったら抜ける
        if (collider.gameObject.tag == "TrafficSign") {
            return;
        }

        if (state.GetType() != typeof(StateRotate180)) {
            ChangeState(new StateRotate180());
        }
    }
}
