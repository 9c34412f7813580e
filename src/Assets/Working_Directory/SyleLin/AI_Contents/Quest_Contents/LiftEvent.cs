/*
 * Platform that rises toward TopPos while the player is on it and sinks to BotPos when they leave.
 * With a Node_Object it rises only once that object is activated; without one it always rises.
 * Cora holds the running move, and each new move stops it first, so the lift can reverse mid-way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LiftEvent : EventTrigger
{
    Animator ThisAnim;

    AudioSource Audio;

    public Quest_Object Node_Object;


    [Header("Positions")]
    public float Speed;
    public Transform TopPos;
    public Transform BotPos;

    Coroutine Cora;

    void Start()
    {
        Audio = GetComponent<AudioSource>();
        // The animator sits on a parent object.
        ThisAnim = GetComponentInParent<Animator>();
    }
    protected override void ActivateEvent()
    {
        if(Node_Object != null)
        {
            if(Node_Object.Activated)
            {
                Audio.Play();
                Activated = true;

                if(Cora != null)
                StopCoroutine(Cora);

                Cora = StartCoroutine(LiftUp());
                ThisAnim.SetBool("LiftUp", true);
            }
        }

        else
        {
            Audio.Play();
            Activated = true;

            if(Cora != null)
            StopCoroutine(Cora);

            Cora = StartCoroutine(LiftUp());
            ThisAnim.SetBool("LiftUp", true);
        }
    }

    protected override void DeactivateEvent()
    {
        Activated = false;

        if(Cora != null)
        StopCoroutine(Cora);

        Cora = StartCoroutine(LiftDown());    
        // Stopping before playing restarts the sound from its beginning.
        Audio.Stop();
        Audio.Play();
        ThisAnim.SetBool("LiftUp", false);
    }

    IEnumerator LiftUp()
    {
        // Moves Speed units per second upward until y passes TopPos; the last step may overshoot.
        while (transform.position.y < TopPos.position.y)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position += new Vector3(0, Speed, 0) * Time.deltaTime;   
        }
    }

    IEnumerator LiftDown()
    {

        while (transform.position.y > BotPos.position.y)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position -= new Vector3(0, Speed, 0) * Time.deltaTime;   
        }
    }

    void Update()
    {
        
    }
}
