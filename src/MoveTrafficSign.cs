using UnityEngine;

public class MoveTrafficSign : BaseTrafficSign {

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
        // Restarts normal forward movement for whatever character entered.
        ai.ChangeState(new StateMove());
    }
}
