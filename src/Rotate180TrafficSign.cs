using UnityEngine;

public class Rotate180TrafficSign : BaseTrafficSign {

    // Use this for initialization
    protected override void Start () {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update () {
        base.Update();
    }

    protected override void StartEffect() {
        base.StartEffect();
        // Turns the entering character around; it moves on in StateMove when done.
        ai.ChangeState(new StateRotate180());
    }

}
