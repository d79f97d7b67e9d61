/*
 * Stops the character and has no exit of its own; it stays put until other code, such as a traffic
 * sign or UpdateTest, calls ChangeState.
 */
using UnityEngine;

public class StateEternalWait : StateBase {
    public StateEternalWait() {
    }

    public override void Initialize() {
        base.Initialize();
        ai.moveVector = Vector3.zero;
    }

    public override void Update() {
        base.Update();
    }

    public override void MyFinalize() {
        base.MyFinalize();
    }
}
