/*
 * Lets an activated quest object be given back: Activate near an activated object calls
 * GiveObjectBack, which clears the flag, and in every other case the base Update runs. Entering
 * and leaving the trigger also call ShowNutCoins and CloseNutCoins, which are empty here for
 * subclasses to fill.
 */
using UnityEngine;

public class Activatable_Quest_Object : Activatable_Object
{
    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
        if (other.CompareTag("Player"))
        {
            ShowNutCoins();
        }
    }
    protected override void OnTriggerExit(Collider other)
    {
        base.OnTriggerExit(other);
        if (other.CompareTag("Player"))
        {
            CloseNutCoins();
        }
    }
    //Activate on a completed object takes one placed object back
    protected new void Update()
    {
        if (Input.GetButtonDown("Activate") && Nearby && Activated)
        {
            GiveObjectBack();
        }
        else
        {
            // Skipped on a give-back press; otherwise that same press would find Activated cleared
            // and activate the object again at once.
            base.Update();
        }
    }
    public virtual void ShowNutCoins()
    {
    }
    public virtual void CloseNutCoins()
    {
    }
    public virtual void GiveObjectBack()
    {
        Activated = false;
        Canvas_Director.instance.CloseETip();
    }
}
