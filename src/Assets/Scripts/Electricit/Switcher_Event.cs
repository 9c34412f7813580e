/*
 * A toggle the player flips with the Activate button while inside its trigger; entering shows the
 * E tip only when it is off, leaving hides it. Overrides must call the base methods to keep
 * Activated in sync.
 */
using UnityEngine;

public class Switcher_Event : MonoBehaviour
{
    bool Nearby;
    public bool Activated;
    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if(!Activated)
            Canvas_Director.instance.ShowETip();
            Nearby = true;
        }
    }
    private void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Canvas_Director.instance.CloseETip();
            Nearby = false;
        }
    }
    void Update()
    {
        // Each press while nearby alternates between activating and deactivating, based on the
        // current Activated value.
        if (Input.GetButtonDown("Activate")&&Nearby)
        {
            if (!Activated)
            {
                ActivateObject();
            }
            else
            {
                DeActivateObject();
            }
        }
    }
    public virtual void ActivateObject()
    {
        Activated = true;
        Canvas_Director.instance.CloseETip();
    }
    public virtual void DeActivateObject()
    {
        Activated = false;
        Canvas_Director.instance.CloseETip();
    }
}
