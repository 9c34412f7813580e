/*
 * Emits a one-second electric burst: LaunchElectricity enables a sphere trigger, the child
 * particle emitters and a sound, and shocks the Player_Movement on a parent, then StopElectricity
 * turns everything off and clears the camera glitch. Start calls StopElectricity so the charger
 * begins idle.
 */
using UnityEngine;

public class Electricity_Charger : MonoBehaviour
{
    ParticleSystem[] ParticleSys;
    ParticleSystem.EmissionModule[] Particles;
    SphereCollider ElectricityRadius;
    bool Launched;
    Light ChildLight;
    // Start is called before the first frame update
    void Start()
    {
        ElectricityRadius = GetComponent<SphereCollider>();
        ParticleSys = GetComponentsInChildren<ParticleSystem>();
        Particles = new ParticleSystem.EmissionModule[ParticleSys.Length];
        for(int i = 0; i < ParticleSys.Length; i++)
        {
            // Emission modules act as handles onto each particle system, so toggling these cached
            // copies controls the real emission.
            Particles[i] = ParticleSys[i].emission;
        }
        ChildLight = GetComponentInChildren<Light>();
        StopElectricity();
    }
    public void LaunchElectricity()
    {
        // Launched blocks re-triggering until the scheduled stop, so calls during the one-second
        // burst are ignored.
        if (!Launched)
        {
            Launched = true;
            ElectricityRadius.enabled = true;
            for (int i = 0; i < Particles.Length; i++)
            {
                Particles[i].enabled = true;
            }
            GetComponentInParent<Player_Movement>().ElectroShock();
            GetComponent<AudioSource>().Play();
            Invoke("StopElectricity", 1f);
        }
    }
    public void StopElectricity()
    {
        Camera_Follow.NoGlitch();
        ElectricityRadius.enabled = false;
        for (int i = 0; i < Particles.Length; i++) 
            {
                Particles[i].enabled = false;
            }
        Launched = false;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
