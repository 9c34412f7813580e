/*
 * Collectible coin whose state is kept in PlayerPrefs under ID: 1 means collected, 0 means not.
 * Touching it plays the sound, adds a coin and hides it. SaveState stays registered with
 * PrefsSaver until the coin is disabled.
 */
using UnityEngine;

public class Gaika_Coin : EventTrigger
{
    public AudioFX CoinSound;

    public string ID;

    AudioSource Aud;

    void Start()
    {
        Aud = GetComponent<AudioSource>();

        Data_PersistenceChecker.PrefsSaver += SaveState;
        LoadState();
    }

    protected override void ActivateEvent()
    {
        GaikaPickUp();
    }

    public void SaveState()
    {
        // Whether the coin was collected is read from whether its renderer is off.
        if(GetComponent<Renderer>().enabled)
        {
            PlayerPrefs.SetInt(ID, 0);
        }
        else
        {
            PlayerPrefs.SetInt(ID, 1);
        }
    }

    void OnDisable() 
    {
        Data_PersistenceChecker.PrefsSaver -= SaveState;
    }

    public void LoadState()
    {
        if(PlayerPrefs.HasKey(ID))
        {
            if(PlayerPrefs.GetInt(ID) == 1)
            {
                DisableGaika(); 
            }
        
        }
        
        else
        {
            // A first-seen ID is stored as 0.
            PlayerPrefs.SetInt(ID, 0);
        }
    }

    void GaikaPickUp()
    {
        CoinSound.Play(Aud);
        PlayerStats.AddGaika();
        
        // Only the renderer and collider are turned off, so the object stays active and its save
        // handler keeps running.
        DisableGaika();
    }

    public void DisableGaika()
    {
        GetComponent<Renderer>().enabled = false;
        GetComponent<SphereCollider>().enabled = false;
    }

    void Diactivate()
    {
        this.gameObject.SetActive(false);
    }
}
