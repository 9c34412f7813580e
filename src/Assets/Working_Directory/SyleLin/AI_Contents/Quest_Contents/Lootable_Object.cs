/*
 * Loot spot: activating it shows ObjectsToLoot and sets Found to 1. Found is saved under ID
 * through PrefsSaver, and a saved 1 turns off its sphere collider at start.
 */
using UnityEngine;

public class Lootable_Object : Activatable_Object
{
    public string ID;

    public Transform ObjectsToLoot;

    int Found;

    void Start()
    {
        Data_PersistenceChecker.PrefsSaver += SavePrefs;

        if(PlayerPrefs.HasKey(ID))
        {
            if(PlayerPrefs.GetInt(ID) == 1)
            {
                Found = 1;
                GetComponent<SphereCollider>().enabled = false;
            }
        }
    }

    public void SavePrefs()
    {
        PlayerPrefs.SetInt(ID, Found);
    }

    public override void ActivateObject()
    {
        ObjectsToLoot.gameObject.SetActive(true);
        Found = 1;
        base.ActivateObject();
    }
}
