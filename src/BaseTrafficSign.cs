/*
 * Base for floor signs: a character that enters the trigger is centred on the sign, and
 * StartEffect, which subclasses override, runs once.
 */
using UnityEngine;

public class BaseTrafficSign : MonoBehaviour {
    protected BaseCharacter ai;
    public bool isValid;
    public string name;

    protected virtual void Start() {
    }

    protected virtual void Update() {
    }

    protected virtual void StartEffect() {

    }

    private void OnTriggerEnter(Collider collider) {
        ai = collider.gameObject.GetComponent<BaseCharacter>();

        // isValid blocks a second effect until OnTriggerExit clears it; y is kept so that only the
        // ground position snaps.
        if (isValid == false && ai != null) {
            isValid = true;
            ai.transform.position = new Vector3(transform.position.x, ai.transform.position.y, transform.position.z);
            StartEffect();
        }
    }

    private void OnTriggerStay(Collider collider) {
    }

    private void OnTriggerExit(Collider collider) {
        isValid = false;
    }
}
