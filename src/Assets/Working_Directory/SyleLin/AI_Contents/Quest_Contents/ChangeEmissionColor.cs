/*
 * Sets the _EmissionColor of this object's Renderer material to the color multiplied by the
 * intensity.
 */
using UnityEngine;

public class ChangeEmissionColor : MonoBehaviour
{
    public void ChangeColor(Color NewColor, float Intensity)
    {
        GetComponent<Renderer>().material.SetColor("_EmissionColor", NewColor * Intensity);
    }
}
