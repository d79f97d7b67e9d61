using UnityEngine;

public class BoarTrafficSign : BaseTrafficSign {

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
        // Only boars are frozen; other characters are left unaffected.
        if (ai is BoarAI) {
            ai.ChangeState(new StateEternalWait());
            // A zero-size controller stops the frozen boar from blocking others.
            ai.controller.radius = 0;
            ai.controller.height = 0;
        }
    }
}
