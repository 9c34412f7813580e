/*
 * Outfit pickup that is hidden at start if its ID is already the current skin. Activating it sets
 * that skin, refreshes the clothing through Cloth_Manager and hides it.
 */
using UnityEngine;

public class Cloth_Object : Activatable_Object
{
    public int Cloth_ID_Digit;

    void Start()
    {
        if(GameData_Saver.Current_Skin_Local == Cloth_ID_Digit)
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        GetComponent<AudioSource>().Play();
    }

    public override void ActivateObject()
    {
        base.ActivateObject();

        GameData_Saver.Current_Skin_Local = Cloth_ID_Digit;

        Cloth_Manager.instance.DetermineCloth();

        this.gameObject.SetActive(false);
    }
}
