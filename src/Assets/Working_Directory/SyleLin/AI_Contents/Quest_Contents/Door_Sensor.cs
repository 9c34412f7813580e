/*
 * Sets the material's emission green when activated and red when deactivated.
 */
using UnityEngine;

public class Door_Sensor : Quest_Object
{
     protected override void ShowEffectOfActivation()
    {
        GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.green);
    }

    protected override void ShowEffectOfDeActivation() 
    {
        GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
    }
}
