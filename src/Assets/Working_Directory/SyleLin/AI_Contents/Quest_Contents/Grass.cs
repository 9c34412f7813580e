/*
 * Plays the Impact trigger each time the player enters. It never sets Activated, so it fires again
 * on every new entry.
 */
using UnityEngine;

public class Grass : EventTrigger
{
    Animator ThisAnim;

    void Start()
    {
        ThisAnim = GetComponent<Animator>();
    }

    protected override void ActivateEvent()
    {
        base.ActivateEvent();

        ThisAnim.SetTrigger("Impact");
    }

     protected override void DeactivateEvent()
    {
        base.DeactivateEvent();
    }
}
