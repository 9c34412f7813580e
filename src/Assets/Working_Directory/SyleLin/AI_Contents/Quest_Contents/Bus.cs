/*
 * Quest object that, on activation, starts particle emission, sets the animator's Activated flag
 * and raises itself toward TopPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bus : Quest_Object
{   
    Animator ThisAnim;

    [Header("Bus")]
    public Transform TopPos;
    public Transform BotPos;
    public float Speed;

    void Start()
    {
        // Runs the Quest_Object start-up before fetching the animator.
        base.Start();
        ThisAnim = GetComponent<Animator>();
    }

    protected override void ShowEffectOfActivation()
    {
        GetComponent<Particles_Director>().ActivateEmission();

        ThisAnim.SetBool("Activated", true);
        StartCoroutine(LiftUp());
    }

    
    IEnumerator LiftUp()
    {
        // Waits 1.5 s, then climbs Speed units per second until its y reaches TopPos. The last
        // step can pass the top by one step.
        yield return new WaitForSeconds(1.5f);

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
}
