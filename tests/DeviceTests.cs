/*
 * Exercises the link between the game and the device through the Game harness. Each test starts a
 * new Game, drives it with player commands through Do, and then checks three things: the call
 * strings logged in game.Android, the static ad flags on Adtools_3 and AD_tools2, and the effect
 * objects in the play scene. A command of the form "call X Y arg" acts as a message arriving from
 * the device, while the Adtools_3 static methods are the game calling out. The Game constructor
 * resets statics, so every flag starts at its first value in each test.
 */
using System;
using UnityEngine;
using Xunit;

public class DeviceTests
{
    /// <summary>
    /// Listener added to the main camera. It records the argument of an OdgledanVideo message, so
    /// the test can check that the watched-video notice arrives with its argument unchanged.
    /// </summary>
    class VideoReceiver : MonoBehaviour
    {
        public string got;
        void OdgledanVideo(string ima) => got = ima;
    }

    [Fact]
    public void AdCallsReachTheDeviceAndAdToolsOutliveTheSplash()
    {
        using var game = new Game();
        game.ToMenu();
        // Drops the calls logged during start-up and the intro, so the final equality covers only
        // the calls made below, in their order.
        game.Android.Clear();
        Adtools_3.ShowBanner();
        Adtools_3.HideBanner();
        Adtools_3.showInterstitial("Ulaz");
        Adtools_3.Rate();
        Adtools_3.moreGames();
        // DaLiImaVideo asks the device each time it is called. That is why ImaLiVideoReward
        // appears twice in the expected log, once for each check.
        Assert.False(Adtools_3.DaLiImaVideo());
        game.Do("call AdTools IZ_AS_DaLiImaVideo ima");
        Assert.True(Adtools_3.DaLiImaVideo());
        // Showing the reward video sets odgledanVideo at once, with no device reply in between.
        Adtools_3.PrikaziRewardVideo();
        Assert.True(Adtools_3.odgledanVideo);
        // The interstitial passes its placement name as the argument. Every other call sends an
        // empty quoted string.
        Assert.Equal(new[] { "ShowBanner(\"\")", "HideBanner(\"\")", "Eclipse_Reklame(\"Ulaz\")", "Rate(\"\")", "MoreGames(\"\")",
            "ImaLiVideoReward(\"\")", "ImaLiVideoReward(\"\")", "ShowRewardVide0(\"\")" }, game.Android);
    }

    [Fact]
    public void OnlyTheExactAnswerImaMeansAVideoIsReady()
    {
        using var game = new Game();
        game.Player.Start();
        // The answers run in turn on one game, so each one overwrites the flag left by the last.
        // The answer that differs only in a capital letter reads as false, and the repeated "ima"
        // shows the flag returns to true after a false.
        foreach (var (answer, ready) in new[] { ("ima", true), ("Ima", false), ("ima", true), ("nema", false) })
        {
            game.Do("call AdTools IZ_AS_DaLiImaVideo " + answer);
            Assert.Equal(ready, Adtools_3.imaRewardVideo);
        }
    }

    [Fact]
    public void AWatchedVideoIsForwardedToTheMainCamera()
    {
        using var game = new Game();
        game.ToMenu();
        // The receiver must sit on the object of Camera.main, because the notice is checked for
        // arriving at that camera.
        var receiver = Camera.main.gameObject.AddComponent<VideoReceiver>();
        game.Do("call AdTools IZ_AS_OdgledanVideo da");
        Assert.Equal("da", receiver.got);
        // Besides being forwarded, the notice also sets pozivZaZvezdicu.
        Assert.True(Adtools_3.pozivZaZvezdicu);
    }

    [Fact]
    public void ARunningAdBlocksTapsInMenuAndPlayScene()
    {
        using var game = new Game();
        game.ToMenu();
        // Each pair is a button and the callFlurry report its tap sends. The settings button is
        // tried in the menu, then the menu button after switching to the play scene.
        foreach (var (button, report) in new[] { ("btnSettings", "ScenaBiranje***btnSettings"), ("btnMenu", "Scenaplay***btnMenu") })
        {
            if (button == "btnMenu") game.ToPlay();
            string flurry = "callFlurry(\"" + report + "\")";
            // With reklamaUToku set, a tap plus half a second of waiting must leave no report, so
            // the tap is dropped rather than delayed. After the flag is cleared, a second tap must
            // produce the report.
            AD_tools2.reklamaUToku = true;
            game.Do("tap " + button, "wait 0.5");
            Assert.DoesNotContain(flurry, game.Android);
            AD_tools2.reklamaUToku = false;
            game.Do("tap " + button);
            Assert.Contains(flurry, game.Android);
        }
    }

    [Fact]
    public void BridgeCallsHandTheirArgumentToTheDevice()
    {
        using var game = new Game();
        game.ToMenu();
        game.Android.Clear();
        // Each Komunikacija call hands its path or link to the device method shown in the expected
        // list. UcitajSliku takes no argument and logs pickImage() with empty brackets, and the
        // DugmiciKomunikacija call reports its argument unchanged.
        game.Do("tap btnShare", "call Komunikacija Wallpaper /p/a.png", "call Komunikacija ShareImage /p/a.png",
            "call Komunikacija SaveImageToGallery /p/a.png", "call Komunikacija UcitajSliku", "call Komunikacija FaceLike https://fb.example/x",
            "call DugmiciKomunikacija ButtonClick a***b");
        Assert.Equal(new[] { "callFlurry(\"ScenaBiranje***btnShare\")", "Share(\"\")", "Wallpaper(\"/p/a.png\")", "SharePhoto(\"/p/a.png\")",
            "SaveToGallery(\"/p/a.png\")", "pickImage()", "FaceLike(\"https://fb.example/x\")", "callFlurry(\"a***b\")" }, game.Android);
    }

    /// <summary>
    /// Angle in degrees from the arc cosine of the dot product of the normalized vectors. For
    /// example, (1,0,0) and (0,1,0) give acos(0) = 90.
    /// </summary>
    static float Angle(Vector3 a, Vector3 b) => (float)(Math.Acos(Vector3.Dot(a.normalized, b.normalized)) * 180 / Math.PI);

    [Fact]
    public void PlaySceneEffectsRunOutMoveAndOrbit()
    {
        using var game = new Game();
        game.ToPlay().Do("wait 0.2"); // Iskre lasts 1 s, checked every 0.5 s
        // By this point the Drzac holder is already gone, while the small glow is playing and
        // emitting.
        Assert.Null(GamePlayer.Find("Efekti/Drzac"));
        var mali = game.Get<ParticleSystem>("Efekti/Sjaj/Mali");
        Assert.True(mali.isPlaying && mali.enableEmission);
        var zvezde = game.Obj("Efekti/Zvezde").transform;
        var orbita = game.Obj("Efekti/Orbita").transform;
        Vector3 z0 = zvezde.position, o0 = orbita.position;
        game.Do("wait 0.5");
        // Zvezde must have moved 15 units along its own up axis during the half second, within
        // 0.01.
        Assert.True((zvezde.position - z0 - zvezde.rotation * Vector3.up * 15).magnitude < 0.01f, zvezde.position.ToString());
        // Orbita stays 4 units from the origin while its position turns 15 degrees over the same
        // half second.
        Assert.Equal(4, orbita.position.magnitude, 3);
        Assert.Equal(15, Angle(o0, orbita.position), 1);
        game.Do("wait 0.6"); // past the 2.5 s of Zvezde
        // Counting the 1.5 s loading wait, 0.2 + 0.5 + 0.6 brings the total to 2.8 s. By then both
        // the particle system and the translate component of Zvezde have stopped.
        Assert.False(zvezde.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(zvezde.GetComponent<CFX3_Demo_Translate>().enabled);
        // Orbiting is switched off through the static rotating flag. After that, neither object
        // moves during 0.2 s.
        CFX_Demo_RotateCamera.rotating = false;
        z0 = zvezde.position;
        o0 = orbita.position;
        game.Do("wait 0.2");
        Assert.Equal(z0, zvezde.position);
        Assert.Equal(o0, orbita.position);
    }

    [Fact]
    public void EmissionRestartsOneFrameLaterAndOnlyDeactivateKeepsTheEffect()
    {
        using var game = new Game();
        // Loads the scene with no wait, so the glow is still off before the first frame runs.
        Engine.LoadScene("ScenaPlay");
        var mali = game.Get<ParticleSystem>("Efekti/Sjaj/Mali");
        Assert.False(mali.enableEmission || mali.isPlaying);
        // OnlyDeactivate is set before any frame runs. When Iskre ends it is deactivated instead
        // of removed, and its Drzac parent stays active.
        game.Get<CFX_AutoDestructShuriken>("Efekti/Drzac/Iskre").OnlyDeactivate = true;
        // A single frame is enough for emission and playback to start.
        Engine.Frame();
        Assert.True(mali.enableEmission && mali.isPlaying);
        game.Do("wait 1.6");
        Assert.False(game.Obj("Efekti/Drzac/Iskre").activeSelf);
        Assert.True(game.Active("Efekti/Drzac"));
    }

    [Fact]
    public void PlaySceneSortsLayersPinsCornersAndMovesCurtains()
    {
        using var game = new Game();
        game.ToPlay();
        foreach (string p in new[] { "Efekti/Zvezde", "Efekti/Sjaj", "ZadnjiEkran/Loading/Text" })
            Assert.Equal("text", game.Get<Renderer>(p).sortingLayerName);
        Assert.Equal("dugmici", game.Get<Renderer>("btnFinish").sortingLayerName);
        var pozadina = game.Get<Renderer>("Pozadina");
        Assert.Equal(("pozadina", -1), (pozadina.sortingLayerName, pozadina.sortingOrder));
        foreach (var (button, x, y) in new[] { ("btnSettings", .25f, .8f), ("btnShuffle", .25f, .2f), ("btnFinish", .75f, .2f) })
        {
            Vector3 s = Camera.main.WorldToScreenPoint(game.Obj(button).transform.position);
            Assert.True((new Vector3(x * Screen.width, y * Screen.height, 10) - s).magnitude < 0.01f, button + s);
        }
        var scena = game.Get<Animator>("MainScena/Loading");
        game.Do("call LoadingMenu ScenaZatvoriZavesu");
        Assert.Equal("zatvorena", scena.state);
        game.Do("call LoadingMenu ScenaOtvoriZavesu");
        Assert.Equal("otvorena", scena.state);
        game.Do("tap btnMenu", "wait 0.5", "tap btnKamera", "call LoadingMenu MainZatvoriZavesu");
        var main = game.Get<Animator>("MenuChoose/LoadingMain");
        Assert.Equal("zatvorena", main.state);
        game.Do("call LoadingMenu MainOtvoriiZavesu");
        Assert.Equal("otvorena", main.state);
    }
}
