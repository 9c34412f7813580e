/*
 * Turns emission on for each ParticleSystem that GetComponentsInChildren finds under this object,
 * such as the bus's Exhaust, which Level starts switched off.
 */
using UnityEngine;

public class Particles_Director : MonoBehaviour
{
    public void ActivateEmission()
    {
        foreach (ParticleSystem Particles in GetComponentsInChildren<ParticleSystem>())
        {
            ParticleSystem.EmissionModule Emiss = Particles.emission;
            Emiss.enabled = true;
        }
    }
}
