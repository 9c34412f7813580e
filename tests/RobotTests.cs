/*
 * Plays the level through Game's commands and checks the robot's walking, jumping, falling,
 * stealth, carrying, charging, flegm, tremble and deaths. Positions follow the Level builder: the
 * start is at z 0, items and machines lie further along z, the spike and hazard are beside the
 * start on x, and the spray spans z 159 to 163.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RobotTests
{
    /// <summary>
    /// Counts only SoundWave objects under the Pool.
    /// </summary>
    static SoundWave[] Waves(Game game) => game["Pool"].transform.GetComponentsInChildren<SoundWave>();

    [Fact]
    public void WalkingMovesTurnsAnimatesAndSendsSoundWaves()
    {
        using var game = new Game();
        game.Level();
        game.Do("axis Vertical -1", "wait 0.5");
        Animator player = game.Get<Animator>("Player");
        // Speed 8 for 0.5 seconds gives 4 units backwards, hence z -4 and a forward pointing along
        // -z.
        Assert.Equal(-4, game.Player.position.z, 0);
        Assert.True(game.Player.forward.z < -0.9f);
        Assert.True(player.GetBool("Walk") && game.Get<Animator>("Camera").GetBool("Run") && game.Get<ParticleSystem>("RunFX").emission.enabled);
        // Walking makes one Middle wave, and crouching then adds a Low one.
        Assert.Equal(WaveType.Middle, Assert.Single(Waves(game)).CurrentType);
        game.Do("press Stealth", "wait 1");
        Assert.Contains(WaveType.Low, Waves(game).Select(w => w.CurrentType));
        game.Do("axis Vertical 0", "wait 0.1");
        Assert.False(player.GetBool("Walk") || game.Get<Animator>("Camera").GetBool("Run") || game.Get<ParticleSystem>("RunFX").emission.enabled);
    }

    [Fact]
    public void JumpLeavesTheGroundWithALoudWaveAndLandsAgain()
    {
        using var game = new Game();
        game.Level();
        game.Do("press Jump", "wait 0.3");
        Animator player = game.Get<Animator>("Player");
        Assert.True(player.GetBool("Jump") && player.GetBool("Falling"));
        // From the start height of 4.31 the jump is above y 6 after 0.3 seconds, and 3 seconds
        // later it is back at 4.31 to one decimal.
        Assert.True(game.Player.position.y > 6);
        Assert.Equal(WaveType.High, Waves(game).Single().CurrentType);
        game.Do("wait 3");
        Assert.Equal(4.31f, game.Player.position.y, 1);
        Assert.False(player.GetBool("Falling"));
    }

    [Fact]
    public void ALevelWithoutAPoolStillJumps()
    {
        using var game = new Game();
        // Replacing the Intro builder with one whose Pool loses its tag checks that jumping does
        // not depend on the Pool.
        Host.AddScene("Intro", () => { Scenes.Level(); Scenes.Find("Pool").tag = "Untagged"; });
        game.Level();
        game.Do("press Jump", "wait 0.3");
        Assert.True(game.Get<Animator>("Player").GetBool("Jump") && game.Player.position.y > 6);
    }

    // The robot is grounded again once its leg is 2.19 above the ground, so the fall it counts ends there.
    [Theory]
    [InlineData(2.19f + 19.3f, true)]
    [InlineData(2.19f + 20.7f, false)]
    public void AFallOfMoreThanTwentyKills(float height, bool alive)
    {
        using var game = new Game();
        game.Level();
        game.Do("wait 2");
        // The first row's counted fall is 19.3, which the robot survives, and the second's is
        // 20.7, which kills; the 2 seconds before let the robot settle.
        game.Player.position += new Vector3(0, height, 0);
        game.Do("wait 3");
        Assert.Equal(alive, Player_Movement.UserInput);
    }

    [Fact]
    public void StealthCrouchesAndStandsUpUnlessSomethingIsOverhead()
    {
        using var game = new Game();
        game.Level();
        game.Do("press Stealth");
        Animator player = game.Get<Animator>("Player");
        Assert.True(player.GetBool("Stealth"));
        // Crouching halves the speed from 8 to 4 and shortens the capsule from 6 to 5.22.
        Assert.Equal((4f, 5.22f), (game.Get<Player_Movement>("Player").speed, game.Get<CapsuleCollider>("Player").height));
        game.WalkTo(-6);
        // At z -6 the player is under the Ceiling, which spans z -7 to -5, so standing is denied;
        // at z -2 the way is clear and the speed returns to 8.
        game.Do("press Stealth");
        Assert.True(player.GetBool("Stealth") && player.GetBool("Deny"));
        game.WalkTo(-2);
        game.Do("press Stealth");
        Assert.False(player.GetBool("Stealth"));
        Assert.Equal(8f, game.Get<Player_Movement>("Player").speed);
    }

    [Fact]
    public void PickingUpFillsTheLeftHandThenTheRightThenDenies()
    {
        using var game = new Game();
        game.Level();
        game.WalkTo(13);
        // At z 13 the player is inside the radius-2 trigger of the Lighter at z 14, so the tip
        // shows.
        Assert.Equal(1f, game.Get<CanvasGroup>("Tip").alpha);
        game.Do("press Activate", "wait 1");
        Assert.Equal("HandHolderLeft", game["Lighter"].transform.parent.name);
        Assert.True(game.Get<Animator>("Player").GetBool("Torch"));
        Assert.Equal(0f, game.Get<CanvasGroup>("HandsTip").alpha);
        game.WalkTo(31);
        game.Do("press Activate", "wait 1");
        Assert.Equal("HandHolderRight", game["Gear"].transform.parent.name);
        game.WalkTo(55);
        game.Do("press Activate", "wait 1");
        // With both hands full, the Plank at z 56 is denied and stays unparented.
        Assert.True(game.Get<Animator>("Player").GetBool("Deny"));
        Assert.Null(game["Plank"].transform.parent);
    }

    [Fact]
    public void InChapterOnePartOneTheHandsTipShows()
    {
        using var game = new Game();
        (GameData_Saver.Chapter_Local, GameData_Saver.Chapter_Part_Local) = (1, 1);
        game.Level();
        game.WalkTo(13);
        game.Do("press Activate", "wait 1");
        // Unlike the default chapter 0 part 1, where the hands tip stays at 0 after a pickup, here
        // it shows.
        Assert.Equal(1f, game.Get<CanvasGroup>("HandsTip").alpha);
    }

    [Fact]
    public void DroppedItemsFallAndCanBePickedUpAgain()
    {
        using var game = new Game();
        game.Level();
        game.WalkTo(13);
        game.Do("press Activate", "wait 1", "press DropLeftHand", "wait 1");
        Assert.Null(game["Lighter"].transform.parent);
        // The dropped Lighter falls back to y 0.5, the height Item placed it at.
        Assert.Equal(0.5f, game["Lighter"].transform.position.y, 1);
        Assert.False(game.Get<Animator>("Player").GetBool("Torch"));
        game.Do("press Activate", "wait 1");
        Assert.Equal("HandHolderLeft", game["Lighter"].transform.parent.name);
    }

    [Fact]
    public void ElectroChargeChargesTheAggregatorThatOpensItsDoor()
    {
        using var game = new Game();
        game.Level();
        game.WalkTo(97);
        // At z 97 the player is near the aggregator at z 100, and the tip shows the F_Keyboard
        // sprite.
        Assert.Equal("F_Keyboard", game.Get<Image>("TipImage").sprite.name);
        game.Do("press Ability");
        Assert.True(game.Get<Animator>("Player").GetBool("Electricity") && game.Get<ParticleSystem>("Sparks").emission.enabled && game.Get<AudioSource>("Electro_Charge").isPlaying);
        // Charging ends within 1.1 seconds: by then the sparks are off and the aggregator is
        // charged.
        game.Do("wait 1.1");
        Assert.False(game.Get<ParticleSystem>("Sparks").emission.enabled);
        Assert.True(game.Get<Electro_Aggregator>("Electro_Aggregator").Charged);
        Assert.Contains("_EmissionColor=RGBA(0, 2, 2, 2)", game.Get<Renderer>("ElectroIndicator").ToString());
        game.WalkTo(106);
        // The ElectroDoor at z 108 is open by the time the player reaches z 106.
        Assert.True(game.Get<Animator>("ElectroDoor").GetBool("Open"));
    }

    [Fact]
    public void FlegmGathersSlowsTheRobotAndTheTenthKills()
    {
        using var game = new Game();
        game.Level();
        // At z 158 the capsule touches the spray. After 1.5 seconds two flegm have gathered, Flegm
        // 2 shows and the slider reads 2.
        game.WalkTo(158);
        game.Do("wait 1.5");
        Assert.Equal(2, GameData_Saver.Robot_Flegm_Local);
        Assert.True(game["Flegm 2"].activeSelf && game.Get<Animator>("Camera").GetBool("Glitch"));
        Assert.Equal(2f, game.Get<Slider>("HazardSlider").value);
        game.Do("wait 3.1");
        // At five flegm the speed is 6, and crouching then standing keeps it. It then falls to 5.2
        // and then 4.8, and the tenth flegm kills and resets the count to 0.
        Assert.Equal((5, 6f), (GameData_Saver.Robot_Flegm_Local, game.Get<Player_Movement>("Player").speed));
        game.Do("press Stealth", "press Stealth");
        Assert.Equal(6f, game.Get<Player_Movement>("Player").speed);
        game.Do("wait 2");
        Assert.Equal(5.2f, game.Get<Player_Movement>("Player").speed);
        game.Do("wait 2");
        Assert.Equal(4.8f, game.Get<Player_Movement>("Player").speed);
        game.Do("wait 1");
        Assert.False(Player_Movement.UserInput);
        Assert.Equal(0, GameData_Saver.Robot_Flegm_Local);
    }

    [Fact]
    public void FlegmIsSavedAndShownAgainOnLoad()
    {
        using var game = new Game();
        game.Level();
        // A walk from z 154 gathers flegm, then a walk from z -6 to -11 enters the save point at z
        // -13 to -11, so the count is saved and read back after Restart.
        game.Place(154);
        game.WalkTo(158);
        game.Place(-6);
        game.WalkTo(-11);
        game.Restart();
        game.Level();
        game.Do("wait 0.3");
        Assert.True(game["Flegm 1"].activeSelf);
        Assert.False(game["Flegm 2"].activeSelf);
        Assert.Equal(1f, game.Get<Slider>("HazardSlider").value);
    }

    [Fact]
    public void TrembleDropsWhatTheHandsHoldButTheUmbrella()
    {
        using var game = new Game();
        game.Level();
        game.WalkTo(13);
        game.Do("press Activate", "wait 1");
        game.WalkTo(93);
        game.Do("press Activate", "wait 1");
        game.WalkTo(158);
        game.Do("wait 0.1");
        // On reaching the spray the Lighter in the left hand is dropped, while the Umbrella picked
        // up at z 93 stays in the right.
        Assert.Null(game["Lighter"].transform.parent);
        Assert.Equal("HandHolderRight", game["Umbrella"].transform.parent.name);
    }

    // The tremble waits two to five times the speed in seconds: at speed 0 it comes at once.
    [Fact]
    public void TrembleStartsAgainWithTheNextFlegm()
    {
        using var game = new Game();
        game.Level();
        game.Get<Player_Movement>("Player").speed = 0;
        // Each placement inside the spray and back out gathers one flegm, and the second shows
        // FlegmHands again.
        game.Place(158.5f);
        game.Do("wait 0.1");
        game.Place(150);
        game.Do("wait 6");
        game.Place(158.5f);
        game.Do("wait 0.1");
        game.Place(150);
        game.Do("wait 1");
        Assert.Equal(2, GameData_Saver.Robot_Flegm_Local);
        Assert.True(game["FlegmHands"].activeSelf);
    }

    [Fact]
    public void SpikesKillThenTheSceneReloads()
    {
        using var game = new Game();
        game.Level();
        game.Do("axis Horizontal -1", "wait 1");
        Assert.False(Player_Movement.UserInput);
        // Walking along -x for 1 second reaches the spike at x -8, and the robot stops at the
        // SpikeTip's height.
        Assert.Equal(0f, game.Player.position.y - game["SpikeTip"].transform.position.y, 1);
        game.Do("wait 1");
        Assert.True(game.Get<Animator>("DeathScreen").GetBool("Dead"));
        // One second later the death screen shows, a DeathParticle clone exists, the body is
        // kinematic and the Ragdoll is detached from the player.
        Assert.NotNull(game["DeathParticle(Clone)"]);
        Assert.True(game.Get<Rigidbody>("Player").isKinematic);
        Assert.Null(game["Ragdoll"].transform.parent);
        Transform before = game.Player;
        game.Do("axis Horizontal 0", "wait 7.1");
        // About 7 seconds on, the scene has reloaded: a new Player object exists and input is
        // back.
        Assert.NotSame(before, game.Player);
        Assert.True(Player_Movement.UserInput);
    }

    [Fact]
    public void TheHazardKills()
    {
        using var game = new Game();
        game.Level();
        // The Hazard lies at x 8, the other way along x, and it kills too.
        game.Do("axis Horizontal 1", "wait 1");
        Assert.True(game.Get<Animator>("DeathScreen").GetBool("Dead"));
    }
}
