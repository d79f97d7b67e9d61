/*
 * Base for the walking characters: a StateBase object sets moveVector each frame, and Update then
 * passes that vector to the CharacterController and the animator. ChangeState finalizes the old
 * state before it wires up and initializes the new one.
 */
using UnityEngine;

public class BaseCharacter : MonoBehaviour {
    [HideInInspector]
    public CharacterController controller;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public Vector3 moveVector;
    public float defaultMoveSpeed = 4.0f;
    public float defaultRotateSpeed = 180;
    public float waitSecond = 5.0f;

    protected StateBase state;

    public void ChangeState(StateBase newState) {
        if (state != null) {
            state.MyFinalize();
        }

        state = newState;
        // The owner must be set before Initialize, because state initializers read ai for speeds,
        // the transform and moveVector.
        state.ai = this;
        state.Initialize();
    }

    protected virtual void Start() {
        transform.parent = null;
        controller = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();
        ChangeState(new StateEternalWait());
    }

    protected virtual void Update() {
        // The state runs first so that the move below uses the vector it just wrote; SimpleMove
        // treats that vector as a per-second speed and adds gravity.
        state.Update();
        controller.SimpleMove(moveVector);
        animator.SetFloat("MoveDistance", moveVector.magnitude);
    }

    protected virtual void UpdateTest() {
        if (Input.GetKeyDown(KeyCode.Return)) {
            // This check is separate from the chain below, so one press in StateEternalWait goes
            // through StateWait and ends in StateMove.
            if (state.GetType() == typeof(StateEternalWait)) {
                ChangeState(new StateWait());
            }

            if (state.GetType() == typeof(StateWait)) {
                ChangeState(new StateMove());
            }
            else if (state.GetType() == typeof(StateMove)) {
                ChangeState(new StateFirstMove());
            }
            else if (state.GetType() == typeof(StateFirstMove)) {
                ChangeState(new StateRotateRight90());
            }
            else if (state.GetType() == typeof(StateRotateRight90)) {
                ChangeState(new StateRotateLeft90());
            }
            else if (state.GetType() == typeof(StateRotateLeft90)) {
                ChangeState(new StateRotate180());
            }
            else if (state.GetType() == typeof(StateRotate180)) {
                ChangeState(new StateWait());
            }
        }
    }
}
