/*
 * Walks the character forward at a speed fixed when the state starts.
 */
using UnityEngine;

public class StateMove : StateBase {
    protected float moveSpeed;

    public StateMove() {
    }

    public override void Initialize() {
        base.Initialize();
        moveSpeed = ai.defaultMoveSpeed;
    }

    public override void Update() {
        base.Update();
        // Forward is read every frame, so turning the transform while moving bends the path.
        ai.moveVector = ai.transform.forward * moveSpeed;
    }

    public override void MyFinalize() {
        base.MyFinalize();
    }
}
