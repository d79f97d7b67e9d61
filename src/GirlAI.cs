/*
 * Runs the shared state loop plus the Enter-key state cycle from UpdateTest, and turns around on
 * touching anything other than its own parts, a character or a traffic sign.
 */
using UnityEngine;

public class GirlAI : BaseCharacter {
    protected override void Start() {
        base.Start();
        Debug.Log(BaseScripts.getInstance().generateStageNumber);
    }
    protected override void Update() {
        base.Update();
        base.UpdateTest();
    }

    private void OnTriggerEnter(Collider collider) {
        if (state == null) {
            return;
        }

        if (collider.transform.root == transform) {
            return;
        }

        // 待機状態ならば見つかってないので抜ける
        if (state.GetType() == typeof(StateEternalWait)) {
            return;
        }

        BaseCharacter foundCharacterClass = collider.gameObject.GetComponent<BaseCharacter>();
        // Other characters are ignored here; BoarAI's own trigger handles contact with this one.
        if (foundCharacterClass != null) {
            return;
        }

        // もし標識に当たったら抜ける
        if (collider.gameObject.tag == "TrafficSign") {
            return;
        }
        
        if (state.GetType() != typeof(StateRotate180)) {
            ChangeState(new StateRotate180());
        }
    }
}
