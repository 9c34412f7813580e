/*
 * Activates only the skin at the saved skin index and hides the rest, at Start and on each
 * DetermineCloth call; an index outside the array hides every skin.
 */
using UnityEngine;

public class Cloth_Manager : MonoBehaviour
{
    public static Cloth_Manager instance;
    public GameObject[] Skins;

    void Start()
    {
        instance = this;
        DetermineCloth();
    }

    public void DetermineCloth()
    {
        for (int i = 0; i < Skins.Length; i++)
        {
            Skins[i].SetActive(i == GameData_Saver.Current_Skin_Local);
        }
    }
}
