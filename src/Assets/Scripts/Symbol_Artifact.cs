/*
 * An artifact whose particles stay off until activation; then emission is enabled, a copy of the
 * particle object spawns at the artifact's position with emission on, and the Gained animation
 * triggers.
 */
using UnityEngine;

public class Symbol_Artifact : Activatable_Object
{
    ParticleSystem ParticleObject;
    ParticleSystem.EmissionModule Emiss;
    private Animator Anim;
    // Start is called before the first frame update
    void Start()
    {
        ParticleObject = GetComponentInChildren<ParticleSystem>();
        Emiss = ParticleObject.emission;
        Anim = GetComponent<Animator>();
        Emiss.enabled = false;
    }
    public override void ActivateObject()
    {
        Emiss.enabled = true;
        base.ActivateObject();
        Instantiate(ParticleObject,transform.position, ParticleObject.transform.rotation);
        Anim.SetTrigger("Gained");
    }
}
