/*
 * Base for objects the player uses with the Activate button while inside the object's trigger.
 * Entering shows the tip unless the object is already activated and stores the player's transform,
 * and leaving hides the tip. A press while nearby and not yet activated calls the overridable
 * ActivateObject, which marks the object activated.
 */
using UnityEngine;

public class Activatable_Object : MonoBehaviour
{
    protected bool Nearby;
    protected Transform PlayerNearby;
    public bool Activated;

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (!Activated)
                Canvas_Director.instance.ShowETip();
            Nearby = true;
            PlayerNearby = other.transform;
        }
    }
    protected virtual void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Canvas_Director.instance.CloseETip();
            Nearby = false;
        }
    }
    protected void Update()
    {
        if (Input.GetButtonDown("Activate") && Nearby && !Activated)
        {
            ActivateObject();
        }
    }
    public virtual void ActivateObject()
    {
        Activated = true;
        Canvas_Director.instance.CloseETip();
    }
}
