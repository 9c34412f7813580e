/*
 * Caches the object's particle emission module at Start so StartRun and EndRun can switch emitting
 * on and off.
 */
using UnityEngine;

public class FX_Anim_Sync : MonoBehaviour
{
    private ParticleSystem.EmissionModule RunEmission;

    void Start()
    {
        RunEmission = GetComponent<ParticleSystem>().emission;
    }

    public void StartRun()
    {
        RunEmission.enabled = true;
    }

    public void EndRun()
    {
        RunEmission.enabled = false;
    }
}
