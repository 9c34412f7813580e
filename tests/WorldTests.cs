/*
 * Plays scripted runs through one level and checks scene objects, saved PlayerPrefs and static
 * game state after each run. Every test creates its own Game in a using declaration, so it is
 * disposed when the test ends, and calls Level before doing anything else. The tests then move the
 * player with WalkTo and Place and send timed input through Do. Bring and SaveAndContinue bundle
 * the step sequences that several tests share. The save tests depend on the position -11, because
 * walking there writes PlayerPrefs.txt, as TheSavePointStoresChapterPartAndState checks.
 */
using System.IO;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    // Walks to an item, picks it up, walks to what needs it and presses Activate there.
    static void Bring(Game game, float item, float quest)
    {
        game.WalkTo(item - 1);
        game.Do("press Activate", "wait 1");
        game.WalkTo(quest - 2.5f);
        game.Do("press Activate", "wait 0.1");
    }

    /// <summary>
    /// Walking to -11 saves, and Restart followed by Level reloads the level, so any assertion made
    /// after this helper reads restored state rather than live state.
    /// </summary>
    static void SaveAndContinue(Game game)
    {
        game.WalkTo(-11);
        game.Restart();
        game.Level();
    }

    [Fact]
    public void NutsAreCollectedAndStayCollectedAfterASave()
    {
        using var game = new Game();
        game.Level();
        game.WalkTo(3);
        // The waits give the pickup time to play out; after the 10 second wait the coin panel is
        // expected to be faded out to alpha 0 while the count still reads 2.
        game.Do("wait 4.6");
        game.WalkTo(5);
        game.Do("wait 10");
        Assert.Equal(0f, game.Get<CanvasGroup>("Coins").alpha);
        Assert.Equal("2", game.Get<Text>("Count").text);
        Assert.True(game.Get<AudioSource>("Nut 1").isPlaying);
        Assert.False(game.Get<Renderer>("Nut 1").enabled);
        SaveAndContinue(game);
        // After the reload, the two nuts collected earlier must stay hidden while Nut 3, which was
        // never reached, stays visible.
        Assert.False(game.Get<Renderer>("Nut 1").enabled || game.Get<Renderer>("Nut 2").enabled);
        Assert.True(game.Get<Renderer>("Nut 3").enabled);
        Assert.Equal(2, GameData_Saver.Coins_Amount_Local);
    }

    [Fact]
    public void AQuestObjectTakesItsItemAndNutsAndGivesTheItemBack()
    {
        using var game = new Game();
        game.Level();
        Bring(game, 14, 20);
        Assert.True(game.Get<Door_Sensor>("Door_Sensor").Activated);
        Assert.False(game.Get<Renderer>("Ghost").enabled);
        Assert.Equal("Ghost", game["Lighter"].transform.parent.name);
        Assert.Equal(2, GameData_Saver.Coins_Amount_Local);
        // The sensor's colour is read from the renderer's string form, green at RGBA(0, 1, 0, 1)
        // while the quest is active and red at RGBA(1, 0, 0, 1) after it is undone.
        Assert.Contains("RGBA(0, 1, 0, 1)", game.Get<Renderer>("Door_Sensor").ToString());
        // A second Activate at the same spot reverses the quest: the sensor turns off and the
        // lighter loses its parent, so the item is handed back.
        game.Do("press Activate", "wait 1");
        Assert.False(game.Get<Door_Sensor>("Door_Sensor").Activated);
        Assert.Contains("RGBA(1, 0, 0, 1)", game.Get<Renderer>("Door_Sensor").ToString());
        Assert.Null(game["Lighter"].transform.parent);
    }

    [Fact]
    public void EachQuestObjectShowsItsCompletion()
    {
        using var game = new Game();
        game.Level();
        // Each Bring pairs an item position with the quest object that needs it, and each pair is
        // checked by the completion effect that belongs to it.
        Bring(game, 32, 38);
        Assert.True(game.Get<Animator>("Monorail_Lever").GetBool("Activate") && game.Get<Animator>("Monorail").GetBool("Activate"));
        Bring(game, 56, 62);
        Assert.True(game["Bridge"].activeSelf);
        Assert.False(game["Buildable_Stuff"].activeSelf);
        Bring(game, 68, 76);
        game.Do("wait 2");
        Assert.True(game["Bus"].transform.position.y > 1.5f);
        Assert.True(game.Get<ParticleSystem>("Exhaust").emission.enabled);
        Bring(game, 82, 88);
        game.Do("wait 1.1");
        Assert.True(game["Loot"].activeSelf && game.Get<Animator>("Chest").GetBool("Activate"));
        Assert.False(game.Get<Rigidbody>("Lid").isKinematic);
    }

    [Fact]
    public void TooFewNutsAndAWrongItemAreDenied()
    {
        using var game = new Game();
        game.Level();
        // A short right-axis pulse moves the player before the walk, and with it the run is
        // expected to end with only one nut counted.
        game.Do("axis Horizontal 1", "wait 0.25", "axis Horizontal 0");
        // The item at 32 is taken to the sensor at 20, which is the wrong quest object, so the
        // denial animations play and the gear stays in the left hand.
        Bring(game, 32, 20);
        Assert.Equal((1f, "1"), (game.Get<CanvasGroup>("NutCoin").alpha, game.Get<Text>("NutCount").text));
        Assert.True(game.Get<Animator>("Coins").GetBool("Deny") && game.Get<Animator>("Player").GetBool("Deny"));
        Assert.False(game.Get<Door_Sensor>("Door_Sensor").Activated);
        Assert.Equal("HandHolderLeft", game["Gear"].transform.parent.name);
    }

    [Fact]
    public void AQuestObjectsStateIsRestoredOnLoad()
    {
        using var game = new Game();
        game.Level();
        Bring(game, 14, 20);
        SaveAndContinue(game);
        Assert.Equal("1", PlayerPrefs.GetString("Sensor"));
        Assert.True(game.Get<Door_Sensor>("Door_Sensor").Activated);
        Assert.Equal("Ghost", game["Lighter"].transform.parent.name);
    }

    [Fact]
    public void DoorsOpenForACompleteQuestAndLiftsCarryThePlayer()
    {
        using var game = new Game();
        game.Level();
        game.WalkTo(24);
        // Before the sensor quest is done, the door at 24 stays shut; the same walk opens it
        // afterwards.
        Assert.False(game.Get<Animator>("Door").GetBool("Open"));
        game.WalkTo(0);
        Bring(game, 14, 20);
        game.WalkTo(24);
        Assert.True(game.Get<Animator>("Door").GetBool("Open") && game.Get<AudioSource>("Door").isPlaying);
        game.WalkTo(18);
        Assert.False(game.Get<Animator>("Door").GetBool("Open"));
        Bring(game, 56, 62);
        game.WalkTo(50);
        game.Do("wait 3");
        Assert.True(game.Player.position.y > 25 && game.Get<Animator>("Lift").GetBool("LiftUp"));
        game.WalkTo(55);
        game.Do("wait 3");
        // With precision 0, xUnit rounds both values to whole numbers, so any lift height whose
        // magnitude is below 0.5 passes.
        Assert.Equal(0, game["Lift"].transform.position.y, 0);
        Assert.False(Player_Movement.UserInput);
    }

    [Fact]
    public void GrassMovesWhenWalkedInto()
    {
        using var game = new Game();
        game.Level();
        game.Place(145);
        game.WalkTo(149);
        Assert.True(game.Get<Animator>("Grass").GetBool("Impact"));
    }

    [Fact]
    public void SwitchesToggle()
    {
        using var game = new Game();
        game.Level();
        game.WalkTo(43);
        // Each press of Activate flips the switch, so two presses in a row must leave the monorail
        // inactive again.
        game.Do("press Activate");
        Assert.True(game.Get<Train>("Train").Activated && game.Get<Animator>("Monorail").GetBool("Activate"));
        game.Do("press Activate");
        Assert.False(game.Get<Animator>("Monorail").GetBool("Activate"));
        game.Place(108);
        game.WalkTo(112);
        game.Do("press Activate");
        Assert.True(game.Get<Animator>("SwitcherDoor").GetBool("Open"));
        game.Do("press Activate");
        Assert.False(game.Get<Animator>("SwitcherDoor").GetBool("Open"));
        game.WalkTo(118);
        game.Do("press Activate");
        Assert.True(game.Get<ButtonObject>("ButtonObject").Activated && game.Get<Animator>("ConnectedDoor").GetBool("Open"));
    }

    [Fact]
    public void TheFlustPatrolsHearsChasesAndKills()
    {
        using var game = new Game();
        game.Level();
        var flust = game.Get<Flust>("Flust");
        Assert.Equal(AI_State.PATROL, flust.CurrentAIstate);
        // At the start, the Flust is patrolling with its agent headed to x = -6.
        Assert.Equal(-6, game.Get<NavMeshAgent>("Flust").destination.x);
        game.Place(185);
        // The jump near the Flust is what it is expected to hear, and after 2.5 seconds it must be
        // chasing.
        game.Do("wait 0.1", "press Jump", "wait 2.5");
        Assert.Equal(AI_State.CHASE, flust.CurrentAIstate);
        game.WalkTo(197);
        game.Do("wait 1");
        Assert.True(game.Get<Animator>("Flust").GetBool("StartKill"));
    }

    [Fact]
    public void AwarenessStaysWithinItsBoundsAndSetsTheState()
    {
        using var game = new Game();
        game.Level();
        var flust = game.Get<Flust>("Flust");
        // Setting 150 reads back as 100, which shows the setter clamps to the upper bound.
        flust.AwarenessLevel = 150;
        Assert.Equal(100, flust.AwarenessLevel);
        game.Do("wait 1");
        // One second after being set to 100, awareness is expected to read 98 with the state still
        // at CHASE.
        Assert.Equal((98f, AI_State.CHASE), (flust.AwarenessLevel, flust.CurrentAIstate));
        flust.AwarenessLevel = 52;
        game.Do("wait 1");
        Assert.Equal(AI_State.AWARE, flust.CurrentAIstate);
        flust.AwarenessLevel = 22;
        game.Do("wait 1");
        Assert.Equal(AI_State.SLEEP, flust.CurrentAIstate);
        // Setting a negative value reads back as 0, which is the lower bound of the clamp.
        flust.AwarenessLevel = -5;
        Assert.Equal(0, flust.AwarenessLevel);
    }

    [Fact]
    public void TheWorkbenchParksThePlayerUntilEscape()
    {
        using var game = new Game();
        game.Level();
        game.Place(138);
        game.WalkTo(142);
        game.Do("press Activate", "wait 0.1");
        // While parked at the bench, movement input is off, the cursor is visible and the bench
        // camera takes over with priority 11.
        Assert.Equal((false, true, 11), (Player_Movement.UserInput, Cursor.visible, game.Get<CinemachineVirtualCamera>("BenchCamera").Priority));
        // One decimal place of precision accepts a z position within rounding of 146.
        Assert.Equal(146, game.Player.position.z, 1);
        Assert.True(game.Get<Camera>("UICamera").enabled);
        game.Do("press Menu");
        // Pressing Menu at the bench must leave the time scale at 1, so the game is not paused.
        Assert.Equal(1f, Time.timeScale);
        game.Do("key Escape");
        Assert.Equal((true, 0), (Player_Movement.UserInput, game.Get<CinemachineVirtualCamera>("BenchCamera").Priority));
    }

    [Fact]
    public void AClothPutsItsSkinOnAndIsGoneAfterwards()
    {
        using var game = new Game();
        game.Level();
        game.Place(120);
        game.WalkTo(124);
        game.Do("press Activate");
        Assert.True(game["Skin 1"].activeSelf);
        Assert.False(game["Skin 0"].activeSelf || game["Cloth"].activeSelf);
        // This test saves by calling Save directly instead of walking to the save point, and the
        // reload then shows that the worn skin and the missing cloth were persisted.
        GameData_Saver.Instance.Save();
        game.Restart();
        game.Level();
        Assert.False(game["Cloth"].activeSelf);
        Assert.True(game["Skin 1"].activeSelf);
    }

    [Fact]
    public void LootShowsOnceAndTheArtifactIsGained()
    {
        using var game = new Game();
        game.Level();
        game.Place(126);
        game.WalkTo(130);
        game.Do("press Activate");
        Assert.True(game["Found"].activeSelf);
        game.WalkTo(136);
        game.Do("press Activate");
        Assert.True(game.Get<Animator>("Symbol_Artifact").GetBool("Gained") && game.Get<ParticleSystem>("Glow(Clone)").emission.enabled);
        SaveAndContinue(game);
        Assert.False(game.Get<SphereCollider>("Lootable").enabled || game["Found"].activeSelf);
        // A second save and reload checks that the loot stays disabled after repeated loads, not
        // only after the first one.
        SaveAndContinue(game);
        Assert.False(game.Get<SphereCollider>("Lootable").enabled);
    }

    [Fact]
    public void TheSavePointStoresChapterPartAndState()
    {
        using var game = new Game();
        game.Level();
        game.WalkTo(5);
        game.WalkTo(-11);
        // The saved file must hold a tab-separated entry for Nut1 with the value 1, which is
        // written by the walk to 5 and the save at -11.
        Assert.Contains("Nut1\ti\t1", File.ReadAllText(Path.Combine(game.Folder, "PlayerPrefs.txt")));
        game.Restart();
        game.Level();
        Assert.Equal(("DayLight", 1, 1, 2), (SceneManager.GetActiveScene().name, GameData_Saver.Chapter_Local, GameData_Saver.Chapter_Part_Local, GameData_Saver.Coins_Amount_Local));
        Assert.Equal(1, PlayerPrefs.GetInt("Nut1"));
    }

    [Fact]
    public void TipsShowJoystickSpritesWhenAJoystickIsConnected()
    {
        using var game = new Game();
        game.Level();
        game.Do("joystick Gamepad");
        game.WalkTo(13);
        Assert.Equal("E_Joystick", game.Get<Image>("TipImage").sprite.name);
        Canvas_Director.instance.ShowHandsTip();
        Assert.Equal(("L_Joystick", "R_Joystick"), (game.Get<Image>("LHand").sprite.name, game.Get<Image>("RHand").sprite.name));
        // The joystick command with no device name is followed by keyboard sprites, so tips change
        // back once the gamepad is gone.
        game.Do("joystick");
        Canvas_Director.instance.ShowFTip();
        Assert.Equal("F_Keyboard", game.Get<Image>("TipImage").sprite.name);
    }
}
