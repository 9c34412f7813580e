/*
 * After the base delay, stops new particle emission, then disables the object five seconds later
 * so particles already emitted can finish.
 */
using UnityEngine;

public class Particle_Diactivator : Diactivator
{
    private ParticleSystem.EmissionModule Emiss;
    // Start is called before the first frame update
    protected void Start()
    {
        base.Start();
        Emiss= GetComponent<ParticleSystem>().emission;
    }

    public override void DiactivateNow()
    {
        Emiss.enabled = false;
        Invoke("DiActive", 5f);
    }
    void DiActive()
    {
        gameObject.SetActive(false);
    }
}
