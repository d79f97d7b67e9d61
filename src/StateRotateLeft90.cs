/*
 * Quarter turn to the left: a negative y rotation that stops once 90° are covered.
 */
using UnityEngine;

public class StateRotateLeft90 : StateRotate180 {

    public StateRotateLeft90() { }

    public override void Initialize() {
        base.Initialize();
        maxAngle = -90;
        direction = -1;
    }

    public override void Update() {
        base.Update();
    }

    public override void MyFinalize() {
        base.MyFinalize();
    }
}
