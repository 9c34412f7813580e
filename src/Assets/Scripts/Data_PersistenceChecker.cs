/*
 * Saves progress when the Player enters this trigger: it records this checker's chapter and part,
 * runs every saver registered on PrefsSaver, then saves the game data and PlayerPrefs.
 */
using UnityEngine;

public class Data_PersistenceChecker : MonoBehaviour
{
    public delegate void SaveState(); //Every object that keeps its state adds its saver here
    public static SaveState PrefsSaver;

    public int Chapter;
    public int Chapter_Part;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameData_Saver.Chapter_Local = Chapter;
            GameData_Saver.Chapter_Part_Local = Chapter_Part;
            PrefsSaver();
            GameData_Saver.Instance.Save();
            PlayerPrefs.Save();
        }
    }

    public static void UpdateLanguage()
    {
        PlayerPrefs.Save();
    }

    void OnDisable()
    {
        // The delegate is static, so disabling any one checker drops the savers registered for all
        // of them.
        PrefsSaver = null;
    }
}
