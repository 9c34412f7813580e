/*
 * Passes each activation and deactivation on to ConnectedObject, then runs its own base behaviour.
 */
using UnityEngine;

public class ButtonObject : Switcher_Event
{
    public Switcher_Event ConnectedObject;

    public override void ActivateObject()
    {
        ConnectedObject.ActivateObject();
        base.ActivateObject();
    }

    public override void DeActivateObject()
    {
        ConnectedObject.DeActivateObject();
        base.DeActivateObject();
    }
}
