/*
 * Keeps a camera's post-processing profile in step with saved settings: Apply, hooked to
 * Settings.SettingsEvent in Awake, turns ambient occlusion and motion blur on only when their
 * PlayerPrefs value is exactly 1.
 */
using UnityEngine;

public class Camera_Settings_Getter : MonoBehaviour {
    private UnityEngine.PostProcessing.PostProcessingProfile Profile;

	// Use this for initialization
	void Awake () {

	    Profile = GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().profile;
        Settings.SettingsEvent += Apply;
	}

    public void Apply() {
        Profile.ambientOcclusion.enabled = (PlayerPrefs.GetInt("SSAO") == 1) ? true : false;
        Profile.motionBlur.enabled = (PlayerPrefs.GetInt("MotionBlur") == 1) ? true : false;
        GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().profile = Profile;
    }
    void OnDisable() {
	    Settings.SettingsEvent -= Apply;
    }
}
