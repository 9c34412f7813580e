/*
 * Trigger sphere under a Flust that sizes itself by the Flust's state and steps that state down
 * when the player leaves. The radius is 5 when AWARE, 10 when CHASE and 3 otherwise. A player
 * staying inside during CHASE turns the collider off and starts the Flust's kill animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Detection_Sphere : MonoBehaviour
{
    Flust Flust;

    Transform PlayerNearby;

    Coroutine TimerCora;

    void Awake()
    {
        Flust = GetComponentInParent<Flust>();
    }

    public void ChooseSphereRadius()
    {
        if(Flust.CurrentAIstate == AI_State.AWARE)
        {
            GetComponent<SphereCollider>().radius = 5f;
        }

        else if(Flust.CurrentAIstate == AI_State.CHASE)
        {
            GetComponent<SphereCollider>().radius = 10f;
        }

        else
        {
            GetComponent<SphereCollider>().radius = 3f;
        }
    }
    void OnTriggerStay(Collider other) 
    {
        if(other.CompareTag("Player") && Flust.CurrentAIstate == AI_State.CHASE)
        {
            // Turning the collider off ends further stay callbacks, so the kill starts once.
            GetComponent<SphereCollider>().enabled = false;
            Flust.KillingAnimation(other.transform);
        }
    }

    void OnTriggerExit(Collider other) 
    {
        if(other.CompareTag("Player"))
        {
            StopCoroutine(Timer());

            // Each exit drops the state one step, CHASE to AWARE or AWARE to SLEEP, and then
            // resizes the sphere for the new state.
            if(Flust.CurrentAIstate == AI_State.CHASE)
            {
                Flust.CurrentAIstate = AI_State.AWARE;
            }

            else if(Flust.CurrentAIstate == AI_State.AWARE)
            {
                Flust.CurrentAIstate = AI_State.SLEEP;
            }

            ChooseSphereRadius();
        }
    }

    IEnumerator Timer()
    {
        // Waits the Flust's awareness time, then chases PlayerNearby only if it is set.
        yield return new WaitForSeconds(Flust.TimeOfAwarenes);

        if(PlayerNearby != null)
        {
            Flust.SetTarget(PlayerNearby);
            Flust.CurrentAIstate = AI_State.CHASE;
            ChooseSphereRadius();
        }
    }

    void Update()
    {
        
    }
}
