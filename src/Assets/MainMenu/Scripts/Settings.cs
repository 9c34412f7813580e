/*
 * Keeps two graphics toggles in step with PlayerPrefs, storing each as 1 or 0, with 1 as the
 * default when a key is missing. After a change, or once at Start, the static SettingsEvent
 * delegate tells its subscribers to reread the values; OnDisable clears it.
 */
using System;
using UnityEngine;

public class Settings : MonoBehaviour {
    public delegate void UpdateSettings(); //There is a declaration of void's delegation with no parametres
    public static UpdateSettings SettingsEvent; //Creation of object of void's delegation with no parametres

    public UnityEngine.UI.Toggle SSAO;
    public UnityEngine.UI.Toggle MotionBlurTogle;

    void Start () {
	    if (PlayerPrefs.HasKey("SSAO")) {
	        SSAO.isOn = (PlayerPrefs.GetInt("SSAO") == 1) ? true : false;
	    }
	    else {
	        PlayerPrefs.SetInt("SSAO",1);
	        SSAO.isOn = (PlayerPrefs.GetInt("SSAO") == 1) ? true : false;
	    }
	    if (PlayerPrefs.HasKey("MotionBlur")) {
	        MotionBlurTogle.isOn = (PlayerPrefs.GetInt("MotionBlur") == 1) ? true : false;
	    }
	    else {
	        PlayerPrefs.SetInt("MotionBlur", 1);
	        MotionBlurTogle.isOn = (PlayerPrefs.GetInt("MotionBlur") == 1) ? true : false;
        }

	    // Called without a null check, so a subscriber must already be registered when this Start
	    // runs.
	    SettingsEvent();

	}

    /// <summary>
    /// Sets both toggles back from the stored values.
    /// </summary>
    public void CheckForLoad() {
        SSAO.isOn = (PlayerPrefs.GetInt("SSAO") == 1) ? true : false;
        MotionBlurTogle.isOn = (PlayerPrefs.GetInt("MotionBlur") == 1) ? true : false;
    }

    public void SetLanguage(int Index) {
        PlayerPrefs.SetInt("Language",Index);
        Data_PersistenceChecker.UpdateLanguage();
    }
    /// <summary>
    /// ID "SSAO" writes the SSAO key and ID "Motion" writes MotionBlur; any other ID stores nothing
    /// but still raises the event.
    /// </summary>
    public void UpdateCondition(string ID) {

	    switch (ID) {
            case "SSAO" :
                if (SSAO.isOn) {
                    PlayerPrefs.SetInt("SSAO",1);
                }
                else {
                    PlayerPrefs.SetInt("SSAO",0);
                }
                break;
            case "Motion":
                if (MotionBlurTogle.isOn)
                {
                    PlayerPrefs.SetInt("MotionBlur", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("MotionBlur", 0);
                }
                break;
        }

	    if (SettingsEvent != null) SettingsEvent();
	}

    void OnDisable() {
        // Clearing drops every subscriber, so listeners must subscribe again before the next Start
        // or change raises the event.
        SettingsEvent = null;
    }


}
