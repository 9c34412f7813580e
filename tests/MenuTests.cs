using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstStartWritesTheDefaultsAndALaterStartLoadsWhatWasSaved()
    {
        using var game = new Game();
        Assert.True(File.Exists(Path.Combine(game.Folder, "MechanismProgress.dat")));
        Assert.Equal((0, 1, 0, 0, 0), (GameData_Saver.Chapter_Local, GameData_Saver.Chapter_Part_Local, GameData_Saver.Coins_Amount_Local, GameData_Saver.Robot_Flegm_Local, GameData_Saver.Current_Skin_Local));
        Assert.Equal("Continue", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
        GameData_Saver.Chapter_Local = 1;
        GameData_Saver.Coins_Amount_Local = 5;
        GameData_Saver.Instance.Save();
        GameData_Saver.Chapter_Local = 0;
        game.Restart();
        Assert.Equal((1, 5), (GameData_Saver.Chapter_Local, GameData_Saver.Coins_Amount_Local));
    }
}
