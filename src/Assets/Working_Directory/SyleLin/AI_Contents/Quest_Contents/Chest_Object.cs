/*
 * Chest that plays a sound and its Activate animation when activated. LiftUpperPlate then shows
 * the loot, starts the particles and throws the lid off with physics.
 */
using UnityEngine;

public class Chest_Object : Quest_Object
{

    [Header("Chest Properties")]
    public Transform LootInside;

    Rigidbody TopPart;

    ParticleSystem PSys;
    ParticleSystem.EmissionModule PsysEmis;

    void Start()
    {
        base.Start();

        PSys = GetComponentInChildren<ParticleSystem>();
        PsysEmis = PSys.emission;   
        // The particles stay off until the lid is lifted.
        PsysEmis.enabled = false;

        TopPart = GetComponentInChildren<Rigidbody>();
    }

    protected override void ShowEffectOfActivation()
    {
        GetComponent<AudioSource>().Play();

        base.ShowEffectOfActivation();
        GetComponent<Animator>().SetBool("Activate", true);
    }

    public void LiftUpperPlate()
    {
        LootInside.gameObject.SetActive(true);
        PsysEmis.enabled = true;
        TopPart.isKinematic = false;
        TopPart.useGravity = true;
        TopPart.GetComponent<AudioSource>().Play();
        // Impulse of 20 along the lid's forward plus 0.2 of its up, so the lid flies mostly
        // forward and slightly upward.
        TopPart.AddForce((TopPart.transform.forward + TopPart.transform.up * 0.2f) * 20, ForceMode.Impulse);

    }

}
