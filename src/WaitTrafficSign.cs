using UnityEngine;

public class WaitTrafficSign : BaseTrafficSign {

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
        // Stops for the character's waitSecond before it moves on.
        ai.ChangeState(new StateWait());
    }
}
