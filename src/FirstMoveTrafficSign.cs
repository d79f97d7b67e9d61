using UnityEngine;

public class FirstMoveTrafficSign : BaseTrafficSign {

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
        // Affects any character, girl or boar, causing a double-speed move.
        ai.ChangeState(new StateFirstMove());
    }
}
