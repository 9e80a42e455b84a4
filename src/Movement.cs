/*
 * Drives a first-person CharacterController through walking, running, crouching and jumping, plus
 * four trigger-driven parkour states: ledge hang and climb, vault, rail hang and zipline. Trigger
 * callbacks record the touched collider and raise a state flag. Each frame, Update picks one
 * branch in priority order (grounded, hanging, vaulting, rail, zipline, airborne) and builds
 * moveDirection. It then applies gravity outside the parkour states and calls Move, whose
 * collision flags set grounded and hitCeiling for the next frame. Animation is driven both by
 * cross-fading clips on animObj and by setting flags on an UpdateMyAnimation component. Main must
 * run before Update because it assigns controller.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Movement : MonoBehaviour
{
    /// <summary>
    /// Its Animation component plays the CamVault clip on vaults and climbs and the Impact clip on
    /// hard landings.
    /// </summary>
    public GameObject mainCam;
    public MouseLook1 camRot;
    /// <summary>
    /// Holds the Animation whose clips (Walk, Run, Idle, Hang, Climb, Vault and the Monkey clips)
    /// are cross-faded; the UpdateMyAnimation flags are set alongside them.
    /// </summary>
    public GameObject animObj;
    public float moveSpeed;
    public float runSpeed;
    /// <summary>
    /// Units per second for sideways shuffling on a ledge and for moving along a rail.
    /// </summary>
    public float ledgeSpeed;
    /// <summary>
    /// Added to curZiplineSpeed once per frame; starting from 0, reaching ziplineSpeed 15 in steps
    /// of 0.2 takes about 75 frames.
    /// </summary>
    public float ziplineAcceleration;
    public float ziplineSpeed;
    public float jumpSpeed;
    public float gravity;
    /// <summary>
    /// These four offsets are in the local axes of the touched ledge, obstacle or rail, applied
    /// with TransformDirection, so that object's rotation turns them but its scale does not.
    /// </summary>
    public Vector3 ledgeOffset;
    public Vector3 climbPos;
    public Vector3 vaultPos;
    public Vector3 monkeyPos;
    private bool grounded;
    private bool canVault;
    private bool vaulting;
    private bool climbing;
    private bool hanging;
    private bool monkey;
    private bool ziplining;
    private bool running;
    /// <summary>
    /// Cleared at the end of FinishClimb, which lets a later climb start a new one.
    /// </summary>
    private bool finishingClimb;
    /// <summary>
    /// Walk speed read in Start; copied back into moveSpeed whenever neither Run nor Crouch is in
    /// effect.
    /// </summary>
    private float originalSpeed;
    private float curZiplineSpeed;
    /// <summary>
    /// Seconds W has been held while hanging; reaching 0.5 starts the climb.
    /// </summary>
    private float timer = 0.0f;
    /// <summary>
    /// Taken from the previous Move's collision flags, like grounded, so both describe last frame.
    /// </summary>
    private bool hitCeiling;
    /// <summary>
    /// Colliders recorded by the trigger callbacks; each parkour routine reads its collider's
    /// transform and nulls it when leaving that state.
    /// </summary>
    private Collider ledge;
    private Collider obstical;
    private Collider rail;
    private Collider zipline;
    /// <summary>
    /// Velocity in world units per second; only the grounded and parkour branches rewrite its
    /// horizontal part, so that part carries over into the air.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    private CharacterController controller;
    public GameObject startpoint;

    public Movement()
    {
        // Defaults only; Start replaces the walk, run and jump values with those from
        // PlayerProperties.
        moveSpeed = 4;
        runSpeed = 8;
        ledgeSpeed = 2;
        ziplineAcceleration = 0.2f;
        ziplineSpeed = 15;
        jumpSpeed = 9;
        gravity = 25;
        ledgeOffset = new Vector3(0, -1.0f, -0.4f);
        climbPos = new Vector3(0, 1.1f, 0.4f);
        vaultPos = new Vector3(0, 1.0f, 2.0f);
        monkeyPos = new Vector3(0, -0.7f, 0);
    }

    public virtual void Awake()
    {
        // Looping wrap mode makes every clip played on animObj repeat until another replaces it.
        this.animObj.GetComponent<Animation>().wrapMode = WrapMode.Loop;
    }

    public virtual void Start()
    {
        // PlayerProperties stores the speeds as text; float.Parse throws FormatException if a
        // value is not a number. The walk value also seeds originalSpeed.
        this.startpoint = GameObject.Find("Events/Player Start Point");
        this.moveSpeed = float.Parse(((PlayerProperties) this.startpoint.GetComponent(typeof(PlayerProperties))).walkspeed);
        this.originalSpeed = this.moveSpeed;
        this.runSpeed = float.Parse(((PlayerProperties) this.startpoint.GetComponent(typeof(PlayerProperties))).runspeed);
        this.jumpSpeed = float.Parse(((PlayerProperties) this.startpoint.GetComponent(typeof(PlayerProperties))).jumpheight);
    }

    public virtual void Update()
    {
        // While a NewPrefs(Clone) object exists, its position is read every frame as walk, run and
        // jump speed in x, y and z.
        if (GameObject.Find("NewPrefs(Clone)") != null)
        {
            this.moveSpeed = GameObject.Find("NewPrefs(Clone)").transform.position.x;
            this.runSpeed = GameObject.Find("NewPrefs(Clone)").transform.position.y;
            this.jumpSpeed = GameObject.Find("NewPrefs(Clone)").transform.position.z;
        }

        if (this.grounded)
        {
            // While an isCinematic object exists, only forward input counts: Horizontal is ignored
            // and negative Vertical gives no movement.
            if (GameObject.Find("isCinematic") != null)
            {
                if (!(Input.GetAxis("Vertical") < 0))
                this.moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
                else this.moveDirection = Vector3.zero;
            }
            else this.moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            // Input is local to the player and is turned into world space, then scaled. For
            // example, Vertical 1 while facing world +X with moveSpeed 4 gives (4, 0, 0).
            this.moveDirection = this.transform.TransformDirection(this.moveDirection);
            this.moveDirection *= this.moveSpeed;
            // Jump sets an upward speed, which the gravity step further down already reduces this
            // frame: 9 - 25 × 0.02 = 8.5 at 50 fps.
            if (Input.GetKeyDown(KeyCode.Space)) this.Jump();
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.C)) this.Crouch();
            else
            {
                ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).crouch = false;
                ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).crawling = false;
            }
            // Shift sprints only while there is movement input; if crouch is also held, Run is
            // skipped so Crouch's half speed stays in force.
            if (Input.GetKey(KeyCode.LeftShift) && (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0))
            {
                // Pitch is only set when playback starts, so a step sound already playing at walk
                // pitch 1.0 keeps that pitch when sprinting begins.
                if ((this.GetComponent<AudioSource>().clip != null) && !this.GetComponent<AudioSource>().isPlaying)
                {
                    this.GetComponent<AudioSource>().Play();
                    this.GetComponent<AudioSource>().pitch = 1.5f;
                }
                if (!(Input.GetKey(KeyCode.C) || Input.GetKey(KeyCode.LeftControl))) this.Run();
            }
            else
            {
                this.running = false;
                // Run overwrites moveSpeed with runSpeed, so it must be restored every frame the
                // run key is not held, unless Crouch has set the crouching speed.
                if (!(Input.GetKey(KeyCode.C) || Input.GetKey(KeyCode.LeftControl))) this.moveSpeed = this.originalSpeed;
            }
            // Chooses the clip from the controller's velocity on the last Move. With moveSpeed 4
            // and runSpeed 8, speeds between 3 and 7 walk and speeds above 7 run. While running,
            // moveSpeed is 8, so the walk range (7, 7) is empty and only Run or Idle can show.
            if (controller.velocity.magnitude > (this.moveSpeed - 1) && (controller.velocity.magnitude < (this.runSpeed - 1)))
            {
                this.animObj.GetComponent<Animation>().CrossFade("Walk");
                this.Walk();
                if ((this.GetComponent<AudioSource>().clip != null) && !this.GetComponent<AudioSource>().isPlaying)
                {
                    this.GetComponent<AudioSource>().Play();
                    this.GetComponent<AudioSource>().pitch = 1.0f;
                }
            }
            else if (controller.velocity.magnitude > (this.runSpeed - 1))
            {
                this.animObj.GetComponent<Animation>().CrossFade("Run");
            }
            else
            {
                ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = true;
                ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).run = false;
                ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).walkforward = false;
                ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).jump = false;
                ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
                this.animObj.GetComponent<Animation>().CrossFade("Idle");
                // Standing still stops the footstep sound.
                if ((this.GetComponent<AudioSource>().clip != null) && this.GetComponent<AudioSource>().isPlaying) this.GetComponent<AudioSource>().Stop();
            }
            // A vault starts while touching a Vault trigger if either E is held or the player is
            // moving faster than runSpeed minus 1, which means sprinting into the obstacle.
            if (this.canVault)
            {
                // Unity's object truth test is false both for null and for a destroyed collider.
                if (this.obstical)
                if (Input.GetKey("e") || !(this.controller.velocity.magnitude <= (this.runSpeed - 1)))
                this.vaulting = true;
            }
        }
        else if (this.hanging)
        {
            // LedgeGrab positions the player every frame while hanging; Space drops the player
            // only if the climb has not started.
            this.LedgeGrab();
            if (Input.GetKeyDown(KeyCode.Space) && !this.climbing)
            {
                this.hanging = false;
                this.ledge = null;
            }
            // W must be held for 0.5 s without release; any frame without W resets the count, so
            // quick taps never climb.
            if (Input.GetKey("w")) this.timer += Time.deltaTime;
            else this.timer = 0.0f;
            if (this.timer >= 0.5f) this.climbing = true;
        }
        else if (this.vaulting) this.StartCoroutine(this.Vault());
        else if (this.monkey) this.Monkey();
        else if (this.ziplining) this.Zipline();
        else
        {
            // Airborne with no parkour state: speed, ledge and timer are reset, while
            // moveDirection keeps its horizontal part from the last grounded frame, so a jump
            // carries its momentum.
            this.moveSpeed = this.originalSpeed;
            this.ledge = null;
            this.animObj.GetComponent<Animation>().CrossFade("Idle");
            this.timer = 0.0f;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
        }
        // After touching a ceiling, gravity is applied twice this frame. At gravity 25 and 0.02 s,
        // y drops by 1.0 instead of 0.5, which cuts the jump short.
        if (hitCeiling)
        {
            this.moveDirection.y -= this.gravity * Time.deltaTime;
        }
        // The parkour states set their own moveDirection with y 0 and skip gravity, so the player
        // is not pulled off a ledge, rail or zipline.
        if (!this.vaulting && !this.hanging && !this.monkey && !this.ziplining)
        this.moveDirection.y -= this.gravity * Time.deltaTime;
        // Move takes a displacement, hence the multiply by deltaTime; the flags it returns become
        // grounded and hitCeiling, which the next Update reads.
        CollisionFlags flags = this.controller.Move(this.moveDirection * Time.deltaTime);
        this.hitCeiling = ((flags & CollisionFlags.Above) != 0);
        this.grounded = ((flags & CollisionFlags.CollidedBelow) != 0);
    }

    public virtual void Walk()
    {
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).walkforward = true;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).jump = false;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).run = false;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = false;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
    }

    public virtual void Run()
    {
        // The new speed is used in the next frame's scaling; Update restores originalSpeed once
        // Shift is released.
        this.moveSpeed = this.runSpeed;
        this.running = true;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).walkforward = true;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).run = true;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = false;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).jump = false;
    }

    public virtual void Crouch()
    {
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = false;
        // Crouching moves at half the walk speed. moveSpeed was already multiplied into
        // moveDirection above, so the effect shows on the next frame.
        this.moveSpeed = this.originalSpeed / 2;
        if (Input.GetKey(KeyCode.LeftShift) && (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0))
        {
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).crawling = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
        }
        else
        {
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).crawling = false;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).crouch = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
        }
        if ((this.GetComponent<AudioSource>().clip != null) && this.GetComponent<AudioSource>().isPlaying) this.GetComponent<AudioSource>().Stop();
    }

    public virtual void Jump()
    {
        // Sets the upward speed even when not grounded; the animation flags are set only when
        // grounded.
        this.moveDirection.y = this.jumpSpeed;
        if (this.grounded)
        {
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).jump = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = false;
        }
        if ((this.GetComponent<AudioSource>().clip != null) && this.GetComponent<AudioSource>().isPlaying) this.GetComponent<AudioSource>().Stop();
    }

    public virtual void LedgeGrab()
    {
        // The player's position in the ledge's local frame. Its x, the distance along the ledge,
        // is copied into the target so the player can shuffle sideways.
        var ledgeLocalPos = this.ledge.transform.InverseTransformPoint(this.transform.position);
        Vector3 offsetPos;
        float curveyness;
        if (!this.climbing)
        {
            // The hanging target ledgeOffset (0, -1, -0.4) puts the player 1 unit below and 0.4
            // behind the ledge origin in the ledge's axes. Each frame closes 30% of the remaining
            // gap.
            offsetPos = this.ledge.transform.position + this.ledge.transform.TransformDirection(this.ledgeOffset);
            curveyness = 0.3f;
        }
        else
        {
            // The climbing target climbPos (0, 1.1, 0.4) lies above and past the edge. It is
            // approached more slowly, 8% per frame, while FinishClimb plays.
            offsetPos = this.ledge.transform.position + this.ledge.transform.TransformDirection(this.climbPos);
            curveyness = 0.08f;
            // This line runs every frame while climbing; only one FinishClimb runs at a time.
            if (!this.finishingClimb) this.StartCoroutine(this.FinishClimb());
        }
        // The round trip through ledge space replaces only the target's along-ledge x with the
        // player's current x.
        var localOffsetPos = this.ledge.transform.InverseTransformPoint(offsetPos);
        localOffsetPos.x = ledgeLocalPos.x;
        offsetPos = this.ledge.transform.TransformPoint(localOffsetPos);
        this.transform.position = Vector3.Slerp(this.transform.position, offsetPos, curveyness);
        // Turns the player toward the ledge's orientation so the sideways axis used below runs
        // along the ledge.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, this.ledge.transform.rotation, 0.3f);
        // Only Horizontal input is used, along the player's right axis at ledgeSpeed; Update's
        // Move applies it after this snap.
        this.moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
        this.moveDirection = this.transform.TransformDirection(this.moveDirection);
        this.moveDirection *= this.ledgeSpeed;
        if (Input.GetAxis("Horizontal") > 0)
        {
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onwallclimbing = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = true;
            this.animObj.GetComponent<Animation>().CrossFade("StrafeLeft");
        }
        else if (Input.GetAxis("Horizontal") < 0)
        {
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onwallclimbing = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = true;
            this.animObj.GetComponent<Animation>().CrossFade("StrafeRight");
        }
        else
        {
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onwall = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onwallclimbing = false;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = true;
            this.animObj.GetComponent<Animation>().CrossFade("Hang");
        }
        if ((this.GetComponent<AudioSource>().clip != null) && this.GetComponent<AudioSource>().isPlaying) this.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Runs for one second while LedgeGrab keeps pulling toward climbPos, then releases the ledge.
    /// Clearing hanging and climbing together sends Update back to its normal branches.
    /// </summary>
    public virtual IEnumerator FinishClimb()
    {
        this.finishingClimb = true;
        this.animObj.GetComponent<Animation>().Play("Climb");
        this.mainCam.GetComponent<Animation>().Play("CamVault");
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onwall = false;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onwallclimbing = false;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onwallclimbingup = true;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = true;
        yield return new WaitForSeconds(1);
        this.animObj.GetComponent<Animation>().Play("Idle");
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = true;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
        this.ledge = null;
        this.hanging = false;
        this.climbing = false;
        this.finishingClimb = false;
    }

    /// <summary>
    /// Update starts this coroutine on every frame that is neither grounded nor hanging while
    /// vaulting is set. The part before the yield runs at once, so each frame adds one 5% Slerp
    /// step toward vaultPos (0, 1, 2): 1 up and 2 ahead of the obstacle origin, keeping the
    /// player's sideways x. Zeroing moveDirection keeps Move from adding travel.
    /// </summary>
    public virtual IEnumerator Vault()
    {
        this.moveDirection = Vector3.zero;
        var localPos = this.obstical.transform.InverseTransformPoint(this.transform.position);
        var offsetPos = this.obstical.transform.position + this.obstical.transform.TransformDirection(this.vaultPos);
        var localOffsetPos = this.obstical.transform.InverseTransformPoint(offsetPos);
        localOffsetPos.x = localPos.x;
        offsetPos = this.obstical.transform.TransformPoint(localOffsetPos);
        this.transform.position = Vector3.Slerp(this.transform.position, offsetPos, 0.05f);
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, this.obstical.transform.rotation, 0.1f);
        this.mainCam.GetComponent<Animation>().Play("CamVault");
        this.animObj.GetComponent<Animation>().CrossFade("Vault");
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).vault = true;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = true;
        // After one second the vault ends; coroutines started on later frames end the same way
        // when their own second is up.
        yield return new WaitForSeconds(1);
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = true;
        ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
        this.vaulting = false;
        this.obstical = null;
        this.animObj.GetComponent<Animation>().Play("Idle");
        if ((this.GetComponent<AudioSource>().clip != null) && this.GetComponent<AudioSource>().isPlaying) this.GetComponent<AudioSource>().Stop();
    }

    public virtual void Monkey()
    {
        // Uses the same target scheme as LedgeGrab, but along the rail's local z, with monkeyPos
        // hanging 0.7 below. Slerp with t 1 returns the target itself, so the player snaps onto it
        // every frame.
        var localPos = this.rail.transform.InverseTransformPoint(this.transform.position);
        var offsetPos = this.rail.transform.position + this.rail.transform.TransformDirection(this.monkeyPos);
        var localOffsetPos = this.rail.transform.InverseTransformPoint(offsetPos);
        localOffsetPos.z = localPos.z;
        offsetPos = this.rail.transform.TransformPoint(localOffsetPos);
        this.transform.position = Vector3.Slerp(this.transform.position, offsetPos, 1.0f);
        Quaternion neededAngle;
        // If the player faces more than 90 degrees away from the rail, the rail's rotation is
        // flipped so the player can travel either way along it.
        if (!(Quaternion.Angle(this.transform.rotation, this.rail.transform.rotation) >= 90)) neededAngle = this.rail.transform.rotation;
        else neededAngle = Quaternion.Euler(this.transform.rotation.eulerAngles.x, this.rail.transform.rotation.eulerAngles.y - 180, this.transform.rotation.eulerAngles.z);
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, neededAngle, 0.3f);
        // Vertical input moves the player along its own forward axis, which the rotation above
        // aligns with the rail in one direction or the other.
        this.moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
        this.moveDirection = this.transform.TransformDirection(this.moveDirection);
        this.moveDirection *= this.ledgeSpeed;
        if (Input.GetAxis("Vertical") > 0)
        {
            this.animObj.GetComponent<Animation>().CrossFade("MonkeyForward");
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onropeclimbing = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = true;
        }
        else if (Input.GetAxis("Vertical") < 0)
        {
            this.animObj.GetComponent<Animation>().CrossFade("MonkeyBackward");
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onropeclimbing = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = true;
        }
        else
        {
            this.animObj.GetComponent<Animation>().CrossFade("MonkeyHang");
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onrope = true;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).onropeclimbing = false;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = true;
        }
        // Space releases the rail; OnTriggerExit also clears monkey when any trigger is left.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            this.rail = null;
            this.monkey = false;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).parkour = false;
            ((UpdateMyAnimation) this.gameObject.GetComponent(typeof(UpdateMyAnimation))).idle = true;
        }
        if ((this.GetComponent<AudioSource>().clip != null) && this.GetComponent<AudioSource>().isPlaying) this.GetComponent<AudioSource>().Stop();
    }

    public virtual void Zipline()
    {
        var localPos = this.zipline.transform.InverseTransformPoint(this.transform.position);
        // Reuses monkeyPos, so the player hangs 0.7 below the zipline and snaps to it at the
        // current along-line z.
        var offsetPos = this.zipline.transform.position + this.zipline.transform.TransformDirection(this.monkeyPos);
        var localOffsetPos = this.zipline.transform.InverseTransformPoint(offsetPos);
        localOffsetPos.z = localPos.z;
        offsetPos = this.zipline.transform.TransformPoint(localOffsetPos);
        this.transform.position = Vector3.Slerp(this.transform.position, offsetPos, 1.0f);
        // Only yaw comes from the zipline; pitch and roll stay the player's.
        Quaternion neededAngle = Quaternion.Euler(this.transform.rotation.eulerAngles.x, this.zipline.transform.rotation.eulerAngles.y, this.transform.rotation.eulerAngles.z);
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, neededAngle, 0.3f);
        this.animObj.GetComponent<Animation>().CrossFade("MonkeyHang");
        // The speed can pass ziplineSpeed by up to one step. The travel follows the zipline's
        // forward axis and sets the position directly, outside the controller's collision.
        if (this.curZiplineSpeed < this.ziplineSpeed) this.curZiplineSpeed += this.ziplineAcceleration;
        this.transform.position = this.transform.position + this.zipline.transform.forward * this.curZiplineSpeed * Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space))
        {
            this.zipline = null;
            this.ziplining = false;
            // Resetting the speed makes the next zipline ride start from rest.
            this.curZiplineSpeed = 0;
        }
        if ((this.GetComponent<AudioSource>().clip != null) && this.GetComponent<AudioSource>().isPlaying) this.GetComponent<AudioSource>().Stop();
    }

    public virtual void OnControllerColliderHit(ControllerColliderHit Hit)
    {
        // Only while airborne: a hit while falling faster than 2 units per second plays the camera
        // Impact clip, with PlayNow cutting in over a 0.3 s fade.
        if (!this.controller.isGrounded)
        {
            if (!(this.controller.velocity.y >= -2)) this.mainCam.GetComponent<Animation>().CrossFadeQueued("Impact", 0.3f, QueueMode.PlayNow);
        }
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        // Each tag is checked separately. A state that is already active keeps its first collider,
        // so overlapping triggers of the same kind do not switch targets.
        if (col.gameObject.tag == "Ledge")
        {
            if (!this.hanging)
            {
                this.ledge = col;
                this.hanging = true;
            }
        }
        // Entering a Vault trigger only arms canVault; Update decides from input and speed whether
        // the vault begins.
        if (col.gameObject.tag == "Vault")
        {
            if (!this.vaulting)
            {
                this.obstical = col;
                this.canVault = true;
            }
        }
        if (col.gameObject.tag == "Rail")
        {
            if (!this.monkey)
            {
                this.rail = col;
                this.monkey = true;
            }
        }
        if (col.gameObject.tag == "Zipline")
        {
            if (!this.ziplining)
            {
                this.zipline = col;
                this.ziplining = true;
            }
        }
    }

    public virtual void OnTriggerStay(Collider col)
    {
        // Re-arms the vault on every step spent inside the trigger, since leaving any other
        // trigger clears canVault.
        if (col.gameObject.tag == "Vault")
        {
            if (!this.vaulting)
            {
                this.obstical = col;
                this.canVault = true;
            }
        }
    }

    /// <summary>
    /// Takes no collider, so leaving any trigger ends the rail, zipline and vault states. The ledge
    /// is kept while climbing so FinishClimb can complete.
    /// </summary>
    public virtual void OnTriggerExit()
    {
        if (!this.climbing)
        {
            this.ledge = null;
            this.hanging = false;
        }
        this.canVault = false;
        this.monkey = false;
        this.ziplining = false;
        this.curZiplineSpeed = 0;
    }

    public virtual void OnGUI()
    {
        // Hints are centred: x is half the screen width minus half the label width. For example, a
        // 1920-wide screen gives 960 - 50 = 910 for the 100-wide vault label.
        if (!this.vaulting && this.canVault)
        {
            if (this.obstical)
            GUI.Label(new Rect((Screen.width / 2 - 50), (Screen.height - 25), 100, 50), "Press E to vault");
        }
        if (this.hanging)
        {
            GUI.Label(new Rect((Screen.width / 2 - 60), (Screen.height - 35), 120, 50), "Press space to drop" + " Press W to climb");
        }
        if (this.monkey)
        {
            GUI.Label(new Rect((Screen.width / 2 - 60), (Screen.height - 35), 120, 50), "Press space to drop");
        }
        if (this.ziplining)
        {
            GUI.Label(new Rect((Screen.width / 2 - 60), (Screen.height - 35), 120, 50), "Press space to drop");
        }
    }

    public virtual void Main()
    {
        // The only assignment of controller; Update and OnControllerColliderHit dereference it, so
        // this must run before them.
        this.controller = (CharacterController) this.GetComponent(typeof(CharacterController));
    }
}
