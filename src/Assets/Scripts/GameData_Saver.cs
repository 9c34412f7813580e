/*
 * Saves player progress and graphics toggles to MechanismProgress.dat in the persistent data path
 * with BinaryFormatter. Progress is the on-disk record, and the static *_Local fields hold the
 * live values the rest of the game reads and changes. Awake loads the save once and keeps the
 * object across scenes. Save copies the statics to disk, and SaveDefault rewrites the file from
 * the defaults and reloads it. A missing or unreadable file is replaced by the defaults.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// BinaryFormatter writes every field of a Serializable type, so fields without DataMember, such as
/// Chapter, are saved too.
/// </summary>
[System.Serializable]
[System.Runtime.Serialization.DataContract]
class Progress
{
    [System.Runtime.Serialization.DataMember]
    public int Robot_Flegm;
    public int Chapter;
    public int Chapter_Part;
    public int Coins_Amount;
    [System.Runtime.Serialization.DataMember]
    public int CurrentSkin;
    //Graph
    [System.Runtime.Serialization.DataMember]
    public bool SSAO;
    [System.Runtime.Serialization.DataMember]
    public bool MotionBlur;
}
/// <summary>
/// Limits deserialization to the Progress type; any other type name in the file throws, and Load
/// treats that as a corrupt save.
/// </summary>
sealed class ProgressBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(Progress).FullName)
        {
            return typeof(Progress);
        }
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}
public class GameData_Saver : MonoBehaviour
{
    int Robot_Flegm_Default = 0;
    int Chapter_Default = 0;
    /// <summary>
    /// A fresh save starts at part 1 of chapter 0; every other number defaults to 0.
    /// </summary>
    int Chapter_Part_Default = 1;
    int Coins_Amount_Default = 0;
    int Current_Skin_Default = 0;
    //Graph
    bool SSAO_Default = true;
    bool MotionBlur_Default = true;

    /// <summary>
    /// These are static so any script can read and edit progress without a reference; changes stay
    /// in memory until Save runs.
    /// </summary>
    public static int Robot_Flegm_Local;
    public static int Chapter_Local;
    public static int Chapter_Part_Local;
    public static int Coins_Amount_Local;
    public static int Current_Skin_Local;
    //Graph
    public static bool SSAO_Local;
    public static bool MotionBlur_Local;

    public static GameData_Saver Instance;
    private void Awake()
    {
       DontDestroyOnLoad(gameObject);
       Instance = this;
       Load();
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath+ "/MechanismProgress.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ProgressBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/MechanismProgress.dat", FileMode.Open);
            Progress Data;
            try
            {
                Data = (Progress)bf.Deserialize(file);
            }
            catch (SerializationException)
            {
                //An unreadable save file gives way to the defaults, as a missing one does
                file.Close();
                SaveDefault();
                return;
            }
            file.Close();

            Robot_Flegm_Local = Data.Robot_Flegm;
            Chapter_Local = Data.Chapter;
            Chapter_Part_Local = Data.Chapter_Part;
            Coins_Amount_Local = Data.Coins_Amount;
            Current_Skin_Local = Data.CurrentSkin;
            //Graph
            SSAO_Local = Data.SSAO;
            MotionBlur_Local = Data.MotionBlur;
        }
        else
        {
            // SaveDefault writes the default record and loads it back, so the statics end up
            // holding the defaults.
            SaveDefault();
            Load();
        }
    }
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing save, so the file holds only the latest record.
        FileStream file = File.Create(Application.persistentDataPath+"/MechanismProgress.dat");
        Progress data = new Progress();
        
        data.Robot_Flegm = Robot_Flegm_Local;
        data.Chapter = Chapter_Local;
        data.Chapter_Part = Chapter_Part_Local;
        data.Coins_Amount = Coins_Amount_Local;
        data.CurrentSkin = Current_Skin_Local;
        //Graph
        data.SSAO = SSAO_Local;
        data.MotionBlur = MotionBlur_Local;

        print(data.MotionBlur);
        bf.Serialize(file, data);
        file.Close();
    }
    public void SaveDefault()
    {
        // Resetting also wipes every PlayerPrefs key, not just this file.
        PlayerPrefs.DeleteAll();
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/MechanismProgress.dat");
        Progress data = new Progress();

        data.Robot_Flegm = Robot_Flegm_Default;
        data.Chapter = Chapter_Default;
        data.Chapter_Part = Chapter_Part_Default;
        data.Coins_Amount = Coins_Amount_Default;
        data.CurrentSkin = Current_Skin_Default;
        //Graph
        data.SSAO = SSAO_Default;
        data.MotionBlur = MotionBlur_Default;
        bf.Serialize(file, data);
        file.Close();
        // Reloading copies the freshly written defaults into the static fields.
        Load();
    }
    void OnApplicationQuit()
    {
    }

}
