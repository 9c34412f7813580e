/*
 * Drives the main menu through Game and checks the save file, the scene Continue opens, the
 * settings and graphics toggles, language, clearing data, quitting and the pause menu. Each test
 * builds its own Game, so each runs in a fresh save folder.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstStartWritesTheDefaultsAndALaterStartLoadsWhatWasSaved()
    {
        using var game = new Game();
        // Creating the Game already ran Main_Menu once, so the save file exists before any save
        // call and progress is at its defaults.
        Assert.True(File.Exists(Path.Combine(game.Folder, "MechanismProgress.dat")));
        Assert.Equal((0, 1, 0, 0, 0), (GameData_Saver.Chapter_Local, GameData_Saver.Chapter_Part_Local, GameData_Saver.Coins_Amount_Local, GameData_Saver.Robot_Flegm_Local, GameData_Saver.Current_Skin_Local));
        Assert.Equal("Continue", EventSystem.current.currentSelectedGameObject.name);
        GameData_Saver.Chapter_Local = 1;
        GameData_Saver.Coins_Amount_Local = 5;
        GameData_Saver.Instance.Save();
        // The chapter is changed in memory after saving, so reading 1 after Restart shows it came
        // from the file.
        GameData_Saver.Chapter_Local = 0;
        game.Restart();
        Assert.Equal((1, 5), (GameData_Saver.Chapter_Local, GameData_Saver.Coins_Amount_Local));
    }

    [Fact]
    public void ASaveFileOfAnotherTypeIsRefusedAndGivesWayToTheDefaults()
    {
        using var game = new Game();
        // The file holds a serialized System.Version instead of save data; after Restart, the
        // values set in memory give way to the defaults 0 and 1.
        using (FileStream file = File.Create(Path.Combine(game.Folder, "MechanismProgress.dat"))) new BinaryFormatter().Serialize(file, new System.Version(1, 2));
        (GameData_Saver.Chapter_Local, GameData_Saver.Chapter_Part_Local) = (1, 2);
        game.Restart();
        Assert.Equal((0, 1), (GameData_Saver.Chapter_Local, GameData_Saver.Chapter_Part_Local));
    }

    [Fact]
    public void ContinueLoadsTheSavedChapterAndShowsIt()
    {
        using var game = new Game();
        game.Level();
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        // With the default chapter 0 part 1, Continue opens Intro, and the HUD spells the numbers
        // in spaced letters.
        Assert.Equal("C H A P T E R  0", game.Get<Text>("Chapter").text);
        Assert.Equal("P A R T  1", game.Get<Text>("Part").text);
    }

    /// <summary>
    /// Together with the defaults above, these rows send chapter 0 parts 1 and 2 to Intro, chapter
    /// 1 parts 1 and 3 to DayLight, part 2 to Home_Cliff_Inside, and chapter 2 back to Intro.
    /// </summary>
    [Theory]
    [InlineData(0, 2, "Intro")]
    [InlineData(1, 1, "DayLight")]
    [InlineData(1, 2, "Home_Cliff_Inside")]
    [InlineData(1, 3, "DayLight")]
    [InlineData(2, 1, "Intro")]
    public void ContinueChoosesTheSceneOfTheChapterAndPart(int chapter, int part, string scene)
    {
        using var game = new Game();
        (GameData_Saver.Chapter_Local, GameData_Saver.Chapter_Part_Local) = (chapter, part);
        game.Level();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsOpensAndCloses()
    {
        using var game = new Game();
        game.Do("click Settings");
        Assert.True(game.Get<Animator>("SettingsPanel").GetBool("Open"));
        // A second click closes the panel by clearing the same Open bool.
        game.Do("click Settings");
        Assert.False(game.Get<Animator>("SettingsPanel").GetBool("Open"));
    }

    [Fact]
    public void GraphicsTogglesAreStoredAndAppliedToTheCamera()
    {
        using var game = new Game();
        PostProcessingProfile profile() => game.Get<PostProcessingBehaviour>("Main Camera").profile;
        Assert.True(game.Get<Toggle>("SSAO").isOn && game.Get<Toggle>("MotionBlur").isOn && profile().ambientOcclusion.enabled && profile().motionBlur.enabled);
        // One click each turns both toggles and their camera effects off and stores 0 under SSAO
        // and MotionBlur.
        game.Do("click SSAO", "click MotionBlur");
        Assert.False(game.Get<Toggle>("SSAO").isOn || profile().ambientOcclusion.enabled || profile().motionBlur.enabled);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("SSAO"), PlayerPrefs.GetInt("MotionBlur")));
        // After Restart both stay off, so the stored values are applied on load.
        game.Restart();
        Assert.False(game.Get<Toggle>("SSAO").isOn || game.Get<Toggle>("MotionBlur").isOn || profile().ambientOcclusion.enabled);
        // The Menu is switched off and on again before the next click, and that click still stores
        // 1 for SSAO.
        game["Menu"].SetActive(false);
        game["Menu"].SetActive(true);
        game.Do("click SSAO");
        Assert.Equal(1, PlayerPrefs.GetInt("SSAO"));
    }

    [Fact]
    public void LanguageIsWrittenToDiskAtOnce()
    {
        using var game = new Game();
        // The 2 is the click argument. The file already holds the key, a tab, i, a tab and the
        // value right after the click.
        game.Do("click Language 2");
        Assert.Contains("Language\ti\t2", File.ReadAllText(Path.Combine(game.Folder, "PlayerPrefs.txt")));
        game.Restart();
        Assert.Equal(2, PlayerPrefs.GetInt("Language"));
    }

    [Fact]
    public void ClearDataResetsProgressAndPrefsButGraphicsQuality()
    {
        using var game = new Game();
        // Graphics quality 3 survives ClearData, while the Nut1 key goes and the coin count falls
        // to 0.
        PlayerPrefs.SetInt("UnityGraphicsQuality", 3);
        PlayerPrefs.SetInt("Nut1", 1);
        GameData_Saver.Coins_Amount_Local = 4;
        game.Do("click ClearData");
        Assert.Equal((0, 3, false), (GameData_Saver.Coins_Amount_Local, PlayerPrefs.GetInt("UnityGraphicsQuality"), PlayerPrefs.HasKey("Nut1")));
    }

    [Fact]
    public void ExitQuits()
    {
        using var game = new Game();
        game.Do("click Exit");
        Assert.False(Host.Running);
    }

    [Fact]
    public void PauseMenuStopsTimeAndLeadsBackToTheMainMenu()
    {
        using var game = new Game();
        // Pressing Menu on the main menu leaves time alone, so the scale is still 1 once the level
        // loads.
        game.Do("press Menu");
        game.Level();
        Assert.Equal(1f, Time.timeScale);
        // While the pause menu is closed, Click finds a non-interactable CanvasGroup on Resume or
        // above it and refuses.
        game["Resume"].AddComponent<CanvasGroup>();
        Assert.Contains("not interactable", game.Do("click Resume"));
        game.Do("press Menu");
        // Opening shows the menu, stops time, takes input from the player and shows the cursor;
        // Resume reverses all four.
        Assert.Equal((1f, 0f, false, true), (game.Get<CanvasGroup>("PauseMenu").alpha, Time.timeScale, Player_Movement.UserInput, Cursor.visible));
        game.Do("click Resume");
        Assert.Equal((0f, 1f, true, false), (game.Get<CanvasGroup>("PauseMenu").alpha, Time.timeScale, Player_Movement.UserInput, Cursor.visible));
        // Two presses open and close it, and leaving for the main menu also restores time scale 1.
        game.Do("press Menu", "press Menu");
        Assert.Equal(1f, Time.timeScale);
        game.Do("press Menu", "click MainMenu", "wait 0.1");
        Assert.Equal(("Main_Menu", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }
}
