/*
 * StateMove at double speed: with defaultMoveSpeed 4, the character moves forward at 8.
 */
using UnityEngine;

public class StateFirstMove : StateMove {
    public StateFirstMove() {
    }

    public override void Initialize() {
		base.Initialize();
        // This runs after base.Initialize, so the doubled value replaces the default.
        moveSpeed = ai.defaultMoveSpeed*2;
    }

    public override void Update() {
        base.Update();
    }

    public override void MyFinalize() {
        base.MyFinalize();
    }
}
