/*
 * Turns the character in place about y by a fixed angle, then hands over to StateMove; subclasses
 * change the angle and direction after base.Initialize.
 */
using UnityEngine;

public class StateRotate180 : StateBase {
	private Quaternion defaultRotation;

    protected float maxAngle;
    protected float direction;
    private float deltaAngle;

    public StateRotate180() { }

    public override void Initialize() {
        base.Initialize();
        defaultRotation = ai.transform.rotation;
        maxAngle = 180;
        direction = 1;
        ai.moveVector = Vector3.zero;
    }

    public override void Update() {
        base.Update();
        float rotateSpeed = ai.defaultRotateSpeed * direction * Time.deltaTime;
        ai.transform.rotation *= Quaternion.Euler(0,rotateSpeed,0);
        deltaAngle += rotateSpeed;
        // At 180°/s, a 180° turn ends after about one second, and the last frame usually
        // overshoots.
        if (Mathf.Abs(deltaAngle) >= Mathf.Abs(maxAngle)) {
            ai.ChangeState(new StateMove());
        }
    }

    public override void MyFinalize() {
        base.MyFinalize();
        // Runs on any exit, finished or interrupted, and snaps to exactly maxAngle from the start
        // rotation.
        ai.transform.rotation = defaultRotation * Quaternion.Euler(0,maxAngle,0);
    }
}
