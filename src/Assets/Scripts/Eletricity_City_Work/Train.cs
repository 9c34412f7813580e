/*
 * Mirrors Switcher_Event activation onto the monorail Animator's Activate bool, after the base
 * class handles the switch itself.
 */
using UnityEngine;

public class Train : Switcher_Event
{
    public Animator Monorail_Animator;
    public override void ActivateObject()
    {
        base.ActivateObject();
        Monorail_Animator.SetBool("Activate", true);
    }   
   public override void DeActivateObject()
    {
        base.DeActivateObject();
        Monorail_Animator.SetBool("Activate", false);
    }
}
