/*
 * Starting the splash player hides the banner and scales the splash image. The player switches to
 * ScenaMain between 1.9 s and 2.1 s and saves the launch count to playerprefs.txt.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void StartCountsTheLaunchAndGoesToTheMainMenu()
    {
        using var game = new Game();
        game.Player.Start();
        Assert.Contains("HideBanner(\"\")", game.Android);
        Assert.Equal(new Vector3(1.47f, 1.47f, 1f), game.Obj("Splash/image").transform.localScale);
        game.Do("wait 1.9");
        Assert.Equal("Splash", Application.loadedLevelName);
        game.Do("wait 0.2");
        Assert.Equal("ScenaMain", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("brUlaza"));
        Assert.Equal("Yes", PlayerPrefs.GetString("PrviUlazReklama"));
        Assert.Contains("brUlaza", File.ReadAllText(Path.Combine(game.Data, "playerprefs.txt")));
    }
}
