/*
 * Switches a robot between an animated body and a physics ragdoll, and watches how far it drops.
 * Start caches the Animator and every Rigidbody and BoxCollider in the hierarchy, then turns the
 * ragdoll off. Each frame, Update checks for ground under LegPosition and sets the animator's
 * Falling flag. On landing it compares the height with the takeoff height and sends a drop of over
 * 20 units to Player_Movement.GoRagdollNow.
 */
using UnityEngine;
using System.Collections;

public class Robot_Code : MonoBehaviour {

    protected Animator ThisAnimator;

    private bool Falling;
    private Coroutine Cora;

    public Transform LegPosition;
    private Rigidbody[] ChildRigidbodys;
    private BoxCollider[] Boxes;

    public LayerMask Mask;


    /// <summary>
    /// Vector3.zero in LastPosition means no takeoff is recorded; CanDoJumpCheck stays false for
    /// two seconds after Start, so the spawn drop is never measured.
    /// </summary>
    private bool CanDoJumpCheck;
    private Vector3 LastPosition;
    private Vector3 FirstNewPosition;

    // Use this for initialization
    protected void Start () {
        ThisAnimator = GetComponentInChildren<Animator>();
        ChildRigidbodys = GetComponentsInChildren<Rigidbody>();
        Boxes = GetComponentsInChildren<BoxCollider>();
        DisableRagdoll();
        Invoke("CanDoJumpCheckFun",2f);
    }

    public void CanDoJumpCheckFun() {
        CanDoJumpCheck = true;
    }

    public bool IsGrounded() {
        // Casts a sphere of radius 1 straight down for up to 2 units from LegPosition; any hit
        // counts as ground.
        Ray caster = new Ray(LegPosition.position, -Vector3.up);
        return Physics.SphereCast(caster, 1f, 2f);
    }

    // Update is called once per frame
    protected void Update () {
	    if (IsGrounded() == false) {

	        if (CanDoJumpCheck && LastPosition==Vector3.zero) {
	            LastPosition = transform.position;
	            FirstNewPosition = Vector3.zero;
	        }

        ThisAnimator.SetBool("Falling",true);
	    }
	    else {
	        if (CanDoJumpCheck&&LastPosition!=Vector3.zero) {
	            FirstNewPosition = transform.position;
	            // Example: leaving the ground at y 30 and landing at y 5 gives 25, which is over
	            // 20, so the robot ragdolls; landing at y 15 gives 15 and clears the record.
	            if (Mathf.Abs(FirstNewPosition.y - LastPosition.y) > 20) {
	                GetComponent<Player_Movement>().GoRagdollNow();
	            }
	            else {
	                LastPosition = Vector3.zero;
	            }
	        }
	        if (ThisAnimator.GetBool("Falling")) {
	            Falling = false;
	            ThisAnimator.SetBool("Falling",false);
	        }
	        
	    }
	}

    IEnumerator CounterInAir() {
        // Waits 0.5 s, then adds 0.1 every 0.1 s while airborne; panic starts at 0.7, and on
        // touchdown a count from 0.5 up to under 1.5 plays Landing.
        float Counter = 0;
        yield return new WaitForSeconds(0.5f);
        while (IsGrounded() == false) {
            yield return new WaitForSeconds(0.1f);
            Counter += 0.1f;
            if (Counter >= 0.7f) {
                Falling = true;
                ThisAnimator.SetBool("FallingPanic",true);
            }
        }
        if (Counter >= 1.5f) {
        }
        else if (Counter >= 0.5f) {
            ThisAnimator.Play("Landing");
        }
        Cora = null;
    }

    public void GoRagdoll() {
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<CapsuleCollider>().enabled = false;
        ThisAnimator.enabled = false;
        // Index 0 is this object's own Rigidbody, because GetComponentsInChildren lists the root
        // first; limbs are unparented so they fall freely.
        for (int i = 1; i < ChildRigidbodys.Length; i++) {
            if (ChildRigidbodys[i].isKinematic == true) {
                ChildRigidbodys[i].isKinematic = false;
                ChildRigidbodys[i].transform.SetParent(null);
            }
        }
        for (int i = 0; i < Boxes.Length; i++) {
            Boxes[i].enabled = true;
        }
        if (this is Player_Movement) {
            GetComponent<Player_Movement>().DisableInput();
        }
        GetComponent<Robot_Determinant>().Death();
    }

    public void DisableRagdoll() {
        for (int i = 1; i < ChildRigidbodys.Length; i++)
        {
            if (ChildRigidbodys[i].isKinematic == false)
            {
                ChildRigidbodys[i].isKinematic = true;
            }
        }

        for (int i = 0; i < Boxes.Length; i++)
        {
            Boxes[i].enabled = false;
        }

        // The second Rigidbody found is the first child body, which is put back to its rest pose.
        GetComponentsInChildren<Rigidbody>()[1].transform.localEulerAngles=new Vector3(-90,0,0);
        GetComponentsInChildren<Rigidbody>()[1].transform.localPosition = Vector3.zero;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<CapsuleCollider>().enabled = true;
        ThisAnimator.enabled = true;
    }
}
