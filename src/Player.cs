/*
 * Moves the object in fixed-length world-axis steps and places or removes sign prefabs where it
 * stands. Update only latches key presses. FixedUpdate reads them, starts a step when idle,
 * advances the position and clears the latches. A step starts only if no collider named with
 * "Wall" lies along it. The sign key destroys the overlapped sign reported by the trigger
 * callbacks, or otherwise places the selected prefab.
 */
using UnityEngine;

[RequireComponent(typeof(FieldSignCounter))]
public class Player : MonoBehaviour {

    public GameObject[] hyousiki_rist;
    /// <summary>
    /// Index into hyousiki_rist, kept between 0 and Length - 1 by hyousikijenelate if it starts in
    /// that range.
    /// </summary>
    public int hyousiki_number = 0;

    private CharacterController controller;

    private Transform camera_;

    private bool isOverlaping;
    private bool ismove;

    private GameObject _overlapingObject;
    private StageGenerator _stageGenerator;
    private FieldSignCounter _signCounter;

    /// <summary>
    /// Displacement per fixed step: with movedistance 2 and moveintervalframe 30 it is 2 / 30 ≈
    /// 0.067, so a step lasts about 30 fixed updates.
    /// </summary>
    private Vector3 velocity = default(Vector3);

    public float movedistance = 2;
    public float moveintervalframe = 30;

    /// <summary>
    /// The step ends once the distance from this point reaches movedistance.
    /// </summary>
    private Vector3 startmoveposition = default(Vector3);
    private Animator animator;

    // A key-down lasts one frame, while FixedUpdate runs zero or more times in a frame, so Update
    // keeps it until the next FixedUpdate reads and clears it.
    private bool signKeyDown, previousSignKeyDown, nextSignKeyDown;

    void Start()
    {
        // Detaches from any parent so only the steps below move the object.
        this.transform.parent = null;
        this.controller = this.GetComponent<CharacterController>();

        this.camera_ = Camera.main.transform;
        this._stageGenerator = camera_.GetComponent<StageGenerator>();
        this._signCounter = this.GetComponent<FieldSignCounter>();

        this.animator = this.GetComponent<Animator>();
    }

    void FixedUpdate()
    {

        // Copies only the camera's yaw. Movement uses world axes, so this turn does not change
        // step direction.
        Vector3 euler = this.transform.eulerAngles;
        euler.y = this.camera_.eulerAngles.y;
        this.transform.rotation = Quaternion.Euler(euler);

        // Input is read only between steps, so a started step always runs to its end.
        if (!ismove)
        {

            if (Input.GetKey(KeyCode.UpArrow))
            {
                var mydistance = new Vector3(0, 0, movedistance);
                if (!this.WallIsOnForward(transform.position, mydistance))
                {
                    velocity = new Vector3(0, 0, movedistance / moveintervalframe);
                    startmoveposition = this.transform.position;
                    ismove = true;
                }
            }
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                var mydistance = new Vector3(0, 0, -movedistance);
                if (!this.WallIsOnForward(transform.position, mydistance))
                {
                    velocity = new Vector3(0, 0, -movedistance / moveintervalframe);
                    ismove = true;
                    startmoveposition = this.transform.position;
                }
            }

            // Checked apart from up and down, so if both pass, the sideways velocity overwrites
            // the forward one.
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                var mydistance = new Vector3(-movedistance, 0, 0);

                if (!this.WallIsOnForward(transform.position, mydistance))
                {
                    velocity = new Vector3(-movedistance / moveintervalframe, 0, 0);
                    ismove = true;
                    startmoveposition = this.transform.position;
                }
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                var mydistance = new Vector3(movedistance, 0, 0);

                if (!this.WallIsOnForward(transform.position, mydistance))
                {
                    velocity = new Vector3(movedistance / moveintervalframe, 0, 0);
                    ismove = true;
                    startmoveposition = this.transform.position;
                }
            }

            // 標識の設置と取り除き
            if (this.signKeyDown)
            {
                if (isOverlaping)
                {
                    this.RemoveSign();
                }
                else
                {
                    this.CreateSign();
                }
            }
        }

        this.hyousikijenelate();
        // Cleared every fixed step, so a sign press made during a step is dropped, not queued.
        this.signKeyDown = this.previousSignKeyDown = this.nextSignKeyDown = false;

        if (ismove)
        {
            transform.position += velocity;
        }

        // Movement stops once the accumulated velocity carries the object movedistance from its
        // start.
        var distance = (this.transform.position - this.startmoveposition).magnitude;
        if (this.movedistance <= distance)
        {

            this.ismove = false;
        }

        // Sends 1 while stepping and 0 while idle.
        this.animator.SetFloat("MoveDistance", ismove == false ? 0 : 1);
    }

    void Update()
    {
        // OR-ing keeps a press from any frame until FixedUpdate clears it.
        this.signKeyDown |= Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.LeftShift);
        this.previousSignKeyDown |= Input.GetKeyDown(KeyCode.Q);
        this.nextSignKeyDown |= Input.GetKeyDown(KeyCode.E);
    }




    /// <summary>
    /// 標識ジェネレータ
    /// </summary>
    void hyousikijenelate() {
        // Selection moves by one and stops at either end rather than wrapping.
        if (this.previousSignKeyDown && this.hyousiki_number > 0)
        {
            this.hyousiki_number--;
        }
        if (this.nextSignKeyDown && this.hyousiki_number < this.hyousiki_rist.Length - 1)
        {
            this.hyousiki_number++;
        }
    }

    /// <summary>
    /// 正面に壁があるかどうか
    /// </summary>
    private bool WallIsOnForward(Vector3 position, Vector3 forward)
    {
        // RaycastAll over the full step length reports every hit, so a wall behind another
        // collider still blocks.
        var ray = new Ray(position, forward.normalized);
        var hits = Physics.RaycastAll(ray, forward.magnitude);

        foreach (var hit in hits)
        {
            if (hit.collider.name.Contains("Wall"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 標識を表示
    /// </summary>
    void CreateSign()
    {
        // Placement is refused at the limit. This method changes neither count.
        if (this._signCounter._maxSignNumber <= this._signCounter._currentSignNumber)
        {
            return;
        }

        var position = this.transform.position;

        // The copy is turned 180 degrees about Y.
        Instantiate(hyousiki_rist[hyousiki_number], position, Quaternion.Euler(0, 180, 0));
        
    }

    /// <summary>
    /// 標識を消す
    /// </summary>
    void RemoveSign()
    {
        if (this._overlapingObject != null)
        {
            Destroy(this._overlapingObject);
        }
        this._overlapingObject = null;
        this.isOverlaping = false;
    }

    /// <summary>
    /// 設置済み標識と重なった時に発生
    /// </summary>
    void OnTriggerStay(Collider coll)
    {
        // Only TrafficSign objects are tracked. With several overlapping, the last one reported
        // becomes the removal target.
        if (coll.gameObject.tag != "TrafficSign")
        {
            return;
        }

        this.isOverlaping = true;
        this._overlapingObject = coll.gameObject;
    }

    /// <summary>
    /// 設置済み標識と重なり解除した時に発生
    /// </summary>
    void OnTriggerExit(Collider coll)
    {
        // Leaving any trigger clears the overlap, whatever its tag.
        this.isOverlaping = false;
        this._overlapingObject = null;
    }
}
