/*
 * Opens or closes a door through the animator's Open bool, then lets Switcher_Event update its
 * state and hide the tip.
 */
using UnityEngine;

public class SwitcherDoor : Switcher_Event
{
    private Animator ThisAnim;
    // Start is called before the first frame update
    void Start()
    {
        ThisAnim = GetComponent<Animator>();
    }

   
    public override void ActivateObject()
    {
        ThisAnim.SetBool("Open", true);
        base.ActivateObject();
    }
    public override void DeActivateObject()
    {
        ThisAnim.SetBool("Open", false);
        base.DeActivateObject();
    }
}
