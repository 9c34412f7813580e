/*
 * Door that opens when the player enters, but only if Node_Object is activated or ElectroSource is
 * charged. It closes when the player leaves.
 */
using UnityEngine;

public class Door_Event : EventTrigger
{
    Animator ThisAnim;

    public Quest_Object Node_Object;
    public Electro_Aggregator ElectroSource;

    void Start()
    {
        ThisAnim = GetComponent<Animator>();
    }

    protected override void ActivateEvent()
    {
        

        // && binds tighter than ||, so either source is enough; a null source is skipped.
        if(Node_Object != null && Node_Object.Activated || ElectroSource != null && ElectroSource.Charged)
        {
            Activated = true;
        
            ThisAnim.SetBool("Open", true);

            GetComponent<AudioSource>().Play();

        }
        
    }

    protected override void DeactivateEvent()
    {
        // Only an open door closes, so no sound plays otherwise.
        if(ThisAnim.GetBool("Open"))
        {
            Activated = false;
        
            ThisAnim.SetBool("Open", false);

            GetComponent<AudioSource>().Play();

        }
    }
}
