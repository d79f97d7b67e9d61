/*
 * Stands still for waitSecond seconds, then switches to StateMove.
 */
using UnityEngine;

public class StateWait : StateBase {
    private float endTime;

    public StateWait() {
    }

    public override void Initialize() {
        base.Initialize();
        // The deadline is in absolute time: at Time.time 12 with waitSecond 5, the character
        // starts moving at 17.
        endTime = Time.time + ai.waitSecond;
        ai.moveVector = Vector3.zero;
    }

    public override void Update() {
        base.Update();

        if (endTime <= Time.time) {
            ai.ChangeState(new StateMove());
        }
    }

    public override void MyFinalize() {
        base.MyFinalize();
    }
}
