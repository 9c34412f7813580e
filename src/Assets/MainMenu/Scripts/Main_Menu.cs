/*
 * Runs the main menu and the in-game pause overlay: it loads scenes asynchronously, toggles the
 * settings panel, and shows or hides its CanvasGroup as a pause menu. Pausing sets Time.timeScale
 * to 0 and Player_Movement.UserInput to false; closing the pause menu restores both, and leaving
 * for the main menu resets the time scale. The last started instance is kept in the static
 * instance field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Main_Menu : MonoBehaviour {
    public Animator SettingsGroup;
    public Animator BlackScreen;
    private AsyncOperation Async;

    private string sceneNametoLoad;

    private bool PauseMenu;
    public bool InBench;

    public static Main_Menu instance;
    public GameObject FirstButtonToSelect;
    private UnityEngine.EventSystems.EventSystem Sys;

    public void Start() {
        instance = this;
        Sys = GameObject.FindGameObjectWithTag("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
        // The pause overlay starts non-interactable; an object without a CanvasGroup never gets
        // the pause toggle in Update.
        FirstButtonToSelect.GetComponent<UnityEngine.UI.Button>().Select();
        if (GetComponent<CanvasGroup>() != null) {
            GetComponent<CanvasGroup>().interactable = false;
        }
    }

    public void OpenSettings() {
        if (SettingsGroup.GetBool("Open")) {
            SettingsGroup.SetBool("Open", false);
        }
        else {
            SettingsGroup.SetBool("Open", true);
        }
    }

    public void LoadLastChapter() {
        BlackScreen.Play("BlackScreen");
        print(GameData_Saver.Chapter_Local);
        // Chapter 0 or any chapter other than 1 loads Intro; chapter 1 picks by part, so parts 1
        // and 3 load DayLight and part 2 loads Home_Cliff_Inside.
        switch (GameData_Saver.Chapter_Local) {
            case 0:
            sceneNametoLoad = "Intro";
                break;
            case 1:
                switch (GameData_Saver.Chapter_Part_Local) {
                    case 1:
                    case 3:
                        sceneNametoLoad = "DayLight";
                        break;
                    case 2:
                        sceneNametoLoad = "Home_Cliff_Inside";
                        break;
                }
                break;
            default:
                sceneNametoLoad = "Intro";
                break;
        }
        StartCoroutine(LoadAsync());
        // StartCoroutine runs LoadAsync up to its first yield at once, so Async already holds the
        // new operation here and activation can be allowed right away.
        Async.allowSceneActivation = true;
    }

    IEnumerator LoadAsync() {
        Async = SceneManager.LoadSceneAsync(sceneNametoLoad);
        Async.allowSceneActivation = false;
        yield return Async;
    }


    void Update() {
        // The pause key is ignored while InBench is true.
        if (Input.GetButtonDown("Menu")&&InBench ==false && GetComponent<CanvasGroup>() != null) {
            if (PauseMenu == false) {
                OpenPauseMenu();
            }
            else {
                ClosePauseMenu();
            }
        }
    }
    void OpenPauseMenu() {
        Camera_Follow.ShowCursor();
        PauseMenu = true;
        Player_Movement.UserInput = false;
        Time.timeScale = 0;
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().interactable = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        StartCoroutine(WaitForFrame());
    }

    IEnumerator WaitForFrame() {
        // Waiting one frame with yield null still works while timeScale is 0, where WaitForSeconds
        // would not finish; the button is then selected for pad or keyboard navigation.
        yield return null;
        Sys.SetSelectedGameObject(FirstButtonToSelect.gameObject);
        FirstButtonToSelect.GetComponent<UnityEngine.UI.Button>().Select();
    }

    public void ClosePauseMenu() {
        Player_Movement.UserInput = true;
        Camera_Follow.CloseCursor();
        PauseMenu = false;
        Time.timeScale = 1;
        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void GoToMainMenu() {
        sceneNametoLoad = "Main_Menu";
        // Restores normal time in case the pause menu had stopped it.
        Time.timeScale = 1;
        StartCoroutine(LoadAsync());
        Async.allowSceneActivation = true;
    }

    public void ClearData() {
        // The graphics quality value is read before SaveDefault and written back after, so
        // clearing progress keeps that setting.
        int GraphicsSaver = PlayerPrefs.GetInt("UnityGraphicsQuality");
        GameData_Saver.Instance.SaveDefault();
        PlayerPrefs.SetInt("UnityGraphicsQuality", GraphicsSaver);
    }

    public void Exit() {
        Application.Quit();
    }
}
