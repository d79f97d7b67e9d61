/*
 * Quarter turn to the right, stopping after 90° instead of 180°.
 */
using UnityEngine;

public class StateRotateRight90 : StateRotate180 {
    
    public StateRotateRight90() { }

    public override void Initialize() {
        base.Initialize();
        // At a defaultRotateSpeed of 180, this turn takes about half a second.
        maxAngle = 90;
        direction = 1;
    }

    public override void Update() {
        base.Update();
    }

    public override void MyFinalize() {
        base.MyFinalize();
    }
}
