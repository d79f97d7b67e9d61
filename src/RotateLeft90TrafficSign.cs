using UnityEngine;

public class RotateLeft90TrafficSign : BaseTrafficSign {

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
        // Turns left 90° and then moves on in StateMove.
        ai.ChangeState(new StateRotateLeft90());
    }
}
