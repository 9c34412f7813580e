/*
 * Moves the player robot, extending Robot_Code, from keyboard or pad input. FixedUpdate reads the
 * axes and moves the Rigidbody relative to the object tagged Camera, while Update handles button
 * presses for jump, stealth, dropping items and the electric ability. The static UserInput flag,
 * also switched by Main_Menu's pause, gates both paths. Held items are children of two hand
 * holders, where child 1 is the item and a child count of 1 means the hand is free. Spike triggers
 * start a timed death and ragdoll, and Flustula triggers or particle hits add flegm through the
 * child Flegma_Controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Player_Movement : Robot_Code {
    public float speed;
    public float ForceOfJump;
    /// <summary>
    /// Static, so it is shared by every instance and outlives scene loads; Start sets it back to
    /// true.
    /// </summary>
    public static bool UserInput = true;
    private Vector3 movement;
    private Rigidbody thisRigidbody;

    private float h;
    private float v;
    public float LerpTime;
    private float currentLerpTime;
    private float perc;

    private Transform camera;
    private Object_Pool Pool;
    private Coroutine SoundWaveCora;
    private bool InStealth;
    /// <summary>
    /// Holds the speed from before crouching so ExitStealthMode can restore it; a speed set
    /// elsewhere while crouched is replaced on exit.
    /// </summary>
    private float SpeedOutOfStealth;

    //Dead
    private bool DeadConnected;
    private Transform DeathSpike;


    [Header("Hand Holder")]
    public Transform HandHolderLeft;
    public Transform HandHolderRight;


    [Header("Abilities")] public Electricity_Charger Electro_Charge;

    private float Electro_Charge_Time;

    [Header("Ceiling Checker")] public Transform CeilingCaster;

    private bool L_Hand_Filled;
    private bool R_Hand_Filled;

    private bool CanElectroCharge = true;

    // Use this for initialization
    new void Start () {
        Cursor.visible = false;
        UserInput = true;
        base.Start();
        if (GameObject.FindGameObjectWithTag("Pool") != null) {
            Pool = GameObject.FindGameObjectWithTag("Pool").GetComponent<Object_Pool>();
        }
        thisRigidbody = GetComponent<Rigidbody>();
    }

    public bool CeilingCast() {
        Ray caster = new Ray(CeilingCaster.position,Vector3.up);
        // Casts a sphere of radius 1 up to 1 unit above the ceiling checker; true means something
        // is overhead, which blocks standing up.
        return Physics.SphereCast(caster, 1f, 1f);
    }

    public void DisableInput() {
        Animate();
        GetComponentInChildren<FX_Anim_Sync>().EndRun();
        UserInput = false;
        ThisAnimator.SetBool("Walk",false);
    }

	// Update is called once per frame
	void Update () {

	    // The base update only runs while the Animator is enabled.
	    if (ThisAnimator.enabled) {
            base.Update();
        }

	    if (UserInput) {
	        currentLerpTime += Time.deltaTime;
	        if (currentLerpTime > LerpTime) {
	            currentLerpTime = LerpTime;
	        }
	        perc = currentLerpTime / LerpTime;
	        // Smoothstep of the elapsed fraction. The timer is cleared whenever movement is
	        // nonzero, so while moving perc comes from one frame: LerpTime 0.5 and a 0.016 s frame
	        // give t = 0.032 and perc of about 0.003.
	        perc = perc * perc * (3f - 2f * perc);

	        if (movement != Vector3.zero) {
	            currentLerpTime = 0f;
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(movement), perc);
            }

            if (Input.GetButtonDown("Jump") && IsGrounded()) {
                Jump();
            }

            if (Input.GetButtonDown("Stealth")) {
                if (InStealth) {
                    ExitStealthMode();
                }
                else {
                    EnterStealthMode();
                }
            }

            // Buttons call the one-argument EmptyHand, which drops any item, the umbrella
            // included.
            if (Input.GetButtonDown("DropLeftHand")) {
                EmptyHand(1);
            }
            if (Input.GetButtonDown("DropRightHand")) {
                EmptyHand(2);
            }

            // Using the ability also drops both held items; CanChargeNow reopens it after
            // Electro_Charge_Time seconds.
            if (Input.GetButtonDown("Ability") && CanElectroCharge) {
                CanElectroCharge = false;
                UseActiveAbility();
                EmptyHand(1);
                EmptyHand(2);
                Invoke("CanChargeNow", Electro_Charge_Time);
            }
        }
	    // After touching a spike, the body is pinned to the spike's first child every frame, even
	    // with input off.
	    if (DeadConnected) {
	        transform.position = DeathSpike.position;
	    }
	
	}

    void CanChargeNow() {
        CanElectroCharge = true;
    }

    public void UseActiveAbility() {
        if (Electro_Charge.gameObject.activeSelf) {
            Electro_Charge.LaunchElectricity();
        }
    }

    /// <summary>
    /// Hand 1 is the left holder and 2 the right; other values do nothing. The item is taken to be
    /// child 1, so child 0 must stay in place.
    /// </summary>
    public void EmptyHand(int Hand) {
        switch (Hand) {
            case 1:
                if (HandHolderLeft.childCount >1) {
                    L_Hand_Filled = false;
                    ThisAnimator.SetBool("Torch",false);
                    HandHolderLeft.GetChild(1).GetComponent<CommonObject>().Lose();
                }
                break;
            case 2:
                if (HandHolderRight.childCount >1) {
                    R_Hand_Filled = false;
                    ThisAnimator.SetBool("TorchR", false);
                    HandHolderRight.GetChild(1).GetComponent<CommonObject>().Lose();
                }
                break;
        }
    }

    /// <summary>
    /// Used for involuntary drops by Flegma_Controller; works like EmptyHand(int), except that an
    /// item whose ID is Umbrella stays in hand.
    /// </summary>
    public void EmptyHand(int Hand,bool Accident) {
        switch (Hand) {
            case 1:
                if (HandHolderLeft.childCount > 1 && HandHolderLeft.GetChild(1).GetComponent<CommonObject>().ID!= "Umbrella") {
                    L_Hand_Filled = false;
                    
                    ThisAnimator.SetBool("Torch", false);
                    HandHolderLeft.GetChild(1).GetComponent<CommonObject>().Lose();
                }
                break;
            case 2:
                if (HandHolderRight.childCount > 1 && HandHolderRight.GetChild(1).GetComponent<CommonObject>().ID != "Umbrella") {
                    R_Hand_Filled = false;
                    ThisAnimator.SetBool("TorchR", false);
                    HandHolderRight.GetChild(1).GetComponent<CommonObject>().Lose();
                }
                break;
        }
    }

    /// <summary>
    /// Shrinks the capsule from height 6 to 5.22 and lowers its center and the ceiling checker,
    /// then saves the current speed and sets it to 4.
    /// </summary>
    void EnterStealthMode() {
        CeilingCaster.transform.localPosition= new Vector3(0,0.7f,0);
        GetComponent<CapsuleCollider>().center = new Vector3(0,-1.75f,0);
        GetComponent<CapsuleCollider>().height = 5.22f;
        InStealth = true;
        ThisAnimator.SetBool("Stealth",true);
        SpeedOutOfStealth = speed;
        speed = 4f;
    }
    void ExitStealthMode() {
        // Standing up is refused while CeilingCast finds an obstacle, so the robot stays crouched
        // and plays the deny trigger.
        if (!CeilingCast()) {
            CeilingCaster.transform.localPosition = new Vector3(0, 1.325f, 0);
            GetComponent<CapsuleCollider>().center = new Vector3(0, -1.31f, 0);
            GetComponent<CapsuleCollider>().height = 6f;
            InStealth = false;
            ThisAnimator.SetBool("Stealth", false);
            speed = SpeedOutOfStealth;
        }
        else {
            DenyAnimation();
        }
    }

    void Animate() {
        if (h != 0 || v != 0) {
            // Called from FixedUpdate and DisableInput; h and v keep their last read values, so
            // DisableInput animates with the last input.
            Camera_Follow.RunCamera();
            ThisAnimator.SetBool("Walk",true);
            ThisAnimator.SetFloat("Speed",speed);
        }
        else {
            Camera_Follow.StopRunCamera();
            ThisAnimator.SetBool("Walk", false);
        }

    }

    void FixedUpdate() {
        if (UserInput) {
            h = Input.GetAxis("Horizontal");
            v = Input.GetAxis("Vertical");
            Move(h, v);
            Animate();
        }
    }

    void Move(float h,float v) {
        // Axes are turned into world space through the Camera-tagged object, so forward follows
        // the view; without that object they are used as world X and Z.
        movement = new Vector3(h, 0.0f, v);
        if (GameObject.FindGameObjectWithTag("Camera") != null) {
             
            movement = GameObject.FindGameObjectWithTag("Camera").transform.TransformDirection(movement);
        }

        if ( movement.magnitude != 0) {
            transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(movement.normalized), 0.2f);
            // The direction is normalized, so diagonal input is no faster; speed is in units per
            // second.
            thisRigidbody.MovePosition(transform.position + movement.normalized * speed * Time.deltaTime);
            // Only one wave coroutine runs at a time; it clears its handle when it ends, so the
            // next movement can start another.
            if (SoundWaveCora == null) {
                SoundWaveCora = StartCoroutine(LaunchWave());
            }
            if (IsGrounded()) {
                GetComponentInChildren<FX_Anim_Sync>().StartRun();
            }
            else {
                GetComponentInChildren<FX_Anim_Sync>().EndRun();
            }
        }
        else {
            GetComponentInChildren<FX_Anim_Sync>().EndRun();
        }
    }

    IEnumerator LaunchWave() {
        // Emits one wave per second while moving with input on: Low when crouched, Middle
        // otherwise, placed 2 units below the robot's position.
        while (movement.magnitude>0 && UserInput) {

            if (Pool != null) {
                if (InStealth) {
                    Pool.LaunchSoundWave(WaveType.Low, transform.position - new Vector3(0, 2, 0));
                }
                else {
                    Pool.LaunchSoundWave(WaveType.Middle, transform.position - new Vector3(0, 2, 0));
                }
            }
            yield return new WaitForSeconds(1f);
        }
        SoundWaveCora = null;
    }

    void Jump() {
        // Replaces the whole velocity, so horizontal momentum is zeroed on takeoff; a High wave
        // marks the jump.
        thisRigidbody.velocity =new Vector3(0, ForceOfJump, 0);
        if (Pool != null) Pool.LaunchSoundWave(WaveType.High, transform.position - new Vector3(0, 2, 0));
        ThisAnimator.SetTrigger("Jump");
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Spike")) {
            ThisAnimator.Play("Dead");
            DisableInput();
            // The spike's first child is the point the body follows once DeadConnected is set.
            DeathSpike = other.transform.GetChild(0);

            
                GameObject.FindGameObjectWithTag("Camera").GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().enabled = false;
                GameObject.FindGameObjectWithTag("Camera").GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().enabled = false;
            

            DeadConnected = true;
            // The ragdoll follows one second after the death animation starts.
            Invoke("GoRagdollNow", 1);
        }
        else if (other.CompareTag("Flustula")) {
            GetComponentInChildren<Flegma_Controller>().AddFlegm();
        }
    }

    public void GoRagdollNow() {
        // The flegm counter is cleared before the save is loaded, then input is stopped and the
        // death screen shown; Flegma_Controller also calls this when the count reaches 10.
        GameData_Saver.Robot_Flegm_Local = 0;
        GameData_Saver.Instance.Load();
        DisableInput();
        Canvas_Director.instance.ShowDeathScreen();
        Camera_Follow.NoGlitch();
        GoRagdoll();
    }

    public void DenyAnimation() {
        ThisAnimator.SetTrigger("Deny");
    }

    public void ElectroShock() {
        ThisAnimator.SetTrigger("Electricity");
    }

    public bool AreHandsEmpty() {
        // True when at least one holder has only its first child, that is, when either hand is
        // free.
        return HandHolderLeft.childCount == 1 || HandHolderRight.childCount == 1;
    }

    public void PlaceObject(Transform Object) {
        // The flags only drive the hand animations; the real holder is chosen in PutInHand from
        // child counts. With both flags set, the deny trigger plays but the pickup still goes
        // ahead.
        if (L_Hand_Filled == false) {
            L_Hand_Filled = true;
            ThisAnimator.SetBool("Torch", true);
        }
        else if (R_Hand_Filled == false) {
            R_Hand_Filled = true;
            ThisAnimator.SetBool("TorchR", true);
        }
        else {
            DenyAnimation();
        }

        ThisAnimator.SetTrigger("PickUp");
        StartCoroutine(PutInHand(Object));
    }

    public void ShowCarma() {
        ThisAnimator.SetTrigger("Carma");
        GetComponent<AudioSource>().Play();
    }

    IEnumerator PutInHand(Transform Obj) {
        yield return new WaitForSeconds(0.5f);
        // After the half-second pickup the object goes to the first free holder; if none is free
        // and it still has no parent, it is dropped again.
        if (HandHolderLeft.childCount == 1) {
            Obj.transform.SetParent(HandHolderLeft);
            Obj.GetComponent<CommonObject>().Picked();
        }
        else if (HandHolderRight.childCount == 1) {
            Obj.transform.SetParent(HandHolderRight);
            Obj.GetComponent<CommonObject>().Picked();
        }
        if (Obj.transform.parent == null) {
            Obj.GetComponent<CommonObject>().Lose();
        }
    }

    void LateUpdate() {
        

    }

    void OnParticleCollision(GameObject other) {
        // Each particle collision counts as a flegm hit, spaced by Flegma_Controller's one-second
        // cooldown.
        GetComponentInChildren<Flegma_Controller>().AddFlegm();
    }
}
