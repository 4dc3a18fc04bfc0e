/*
 * Drives the main menu, the loading screen and the dialogs through the Game harness, and checks
 * both what is shown and what is stored. Small helpers read the character list's Scrollbar value,
 * the page dots, the lock icons and each character's AudioSource. Another helper reports whether
 * character taps get through, which depends on the Characters GraphicRaycaster. PlayerPrefs
 * carries the stored state under test: the language jezik, the unlock keys Otkljucan2 to
 * Otkljucan4, the zvuk and sound switches and the launch count brUlaza. Most tests begin with
 * ToMenu, which starts the player and waits 4.5 s for the intro slide.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The character button prefix takes the character number appended to it, as in Holder + 3.
    /// </summary>
    const string Scroll = "Characters/Holder/ScrollRect/Scrollbar", Holder = "Characters/Holder/ScrollRect/Holder/Button";
    const string Side = "Canvas/Buttons/DugmiciDesno/", WatchText = "PitalicaVideo/Canvas/Zatamni/Image/WatchText";
    const string Watch = "PitalicaVideo/Canvas/Zatamni/Image/Watch";

    /// <summary>
    /// Scrollbar position of the list: 0 at the first character and 1 at the last. The assertions
    /// below use stops at 0.33 and 0.66 in between.
    /// </summary>
    static float Value(Game g) => g.Get<Scrollbar>(Scroll).value;
    static bool Dot(Game g, int i) => g.Active("Characters/Holder/Kruzici/Kruzic" + i);
    /// <summary>
    /// A character counts as locked while its Katanac child is active itself, whatever its parents'
    /// state.
    /// </summary>
    static bool Locked(Game g, int c) => g.Obj(Holder + c + "/Katanac").activeSelf;
    static AudioSource Voice(Game g, int c) => g.Get<AudioSource>(Holder + c);
    /// <summary>
    /// Character taps work only while the Characters canvas raycaster is enabled. The intro and the
    /// dialogs turn it off.
    /// </summary>
    static bool CharTaps(Game g) => g.Get<GraphicRaycaster>("Characters").enabled;
    static bool Collider(Game g, string b) => g.Get<BoxCollider>("Canvas/Buttons/" + b).enabled;

    [Fact]
    public void SplashAndTheDeviceBridgeStoreTheLanguage()
    {
        using var game = new Game();
        game.Player.Start();
        // The splash stores whatever language the call hands it. After 2.1 s, GetLanguage from the
        // device overwrites it with local_en in this run.
        game.Do("call Splash Lokalizacija local_de");
        Assert.Equal("local_de", PlayerPrefs.GetString("jezik"));
        game.Do("wait 2.1", "call Komunikacija GetLanguage");
        Assert.Equal("local_en", PlayerPrefs.GetString("jezik"));
    }

    [Fact]
    public void LoadingScreenGoesToTheChosenCharacterThenNextTimeToTheMenu()
    {
        using var game = new Game();
        // A character click in the menu first opens the Loading scene, and the last device call it
        // makes hides the banner.
        game.ToMenu().Do("call Glavni Character1Click", "wait 1");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("HideBanner(\"\")", game.Android.Last());
        // The background scale at the default 720x1280 screen. The next test checks other screen
        // sizes.
        Assert.Equal(new Vector3(1.47f, 1.47f, 1), game.Obj("Background/LOADING").transform.localScale);
        // The text is painted red so the next check shows the loading screen sets it back to
        // white.
        game.Get<TextMesh>("LoadingText").color = new Color(1, 0, 0);
        // Loading is still showing at 1.9 s after the click plus one second, and it has moved on
        // by 0.2 s later.
        game.Do("wait 1.9");
        Assert.Equal(Color.white, game.Get<TextMesh>("LoadingText").color);
        Assert.Equal("Loading", Application.loadedLevelName);
        game.Do("wait 0.2");
        Assert.Equal("ScenaPlay", Application.loadedLevelName);
        // LoadingPhoto on the final screen keeps its text white (its two fade colours are the same).
        game.Do("wait 1.5");
        game.Get<TextMesh>("ZadnjiEkran/Loading/Text").color = new Color(1, 0, 0);
        game.Do("tap btnFinish", "wait 0.7");
        Assert.True(game.Active("ZadnjiEkran/Loading/Text"));
        Assert.Equal(Color.white, game.Get<TextMesh>("ZadnjiEkran/Loading/Text").color);
        // Loading is entered a second time with a character already taken, and this time it leads
        // to ScenaMain after 2.1 s.
        Engine.LoadScene("Loading");
        game.Do("wait 2.1");
        Assert.Equal("ScenaMain", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingBackgroundScaleFollowsTheScreenAspect()
    {
        // Each case pairs a screen size with the expected scale: 720x1000 gives 1.95, 720x1100
        // gives 1.75 and 720x1180 gives 1. The default 720x1280 gives 1.47 above.
        foreach (var (w, h, s) in new[] { (720, 1000, 1.95f), (720, 1100, 1.75f), (720, 1180, 1f) })
        {
            // Each case gets its own Game, so its screen size applies from the start.
            using var game = new Game(width: w, height: h);
            Engine.LoadScene("Loading");
            Assert.Equal(new Vector3(s, s, 1), game.Obj("Background/LOADING").transform.localScale);
        }
    }

    [Fact]
    public void IntroSlidesTheListThenASwipeAndTheDotButtonsPickACharacter()
    {
        using var game = new Game();
        game.Player.Start();
        // Halfway through the intro the list is mid-slide. Character taps, the first voice and the
        // first animator are still off.
        game.Do("wait 2.5");
        Assert.InRange(Value(game), 0.6f, 0.75f);
        Assert.False(CharTaps(game));
        Assert.False(Voice(game, 1).enabled);
        Assert.False(game.Get<Animator>(Holder + 1).enabled);
        // At 4.5 s the slide has reached 0 and everything is enabled, with the first dot lit.
        game.Do("wait 2");
        Assert.Equal(0f, Value(game));
        Assert.True(CharTaps(game));
        Assert.True(Voice(game, 4).enabled);
        Assert.True(game.Get<Animator>(Holder + 4).enabled);
        Assert.True(Dot(game, 1));
        // A 240-pixel swipe on a 720-pixel-wide screen is 240/720 = 0.333. That is close enough to
        // snap to the 0.33 stop, and the lit dot moves to 2.
        game.Do("drag SliderArea -240 0", "wait 0.2");
        Assert.Equal(0.33f, Value(game));
        Assert.True(Dot(game, 2));
        Assert.False(Dot(game, 1));
        // The BtnK calls take the scrollbar path and jump to their stop: K4 goes to 1 and K3 to
        // 0.66. Only that stop's dot is lit.
        game.Do("call Glavni BtnK4 " + Scroll);
        Assert.Equal(1f, Value(game));
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(i => Dot(game, i)));
        game.Do("call Glavni BtnK3 " + Scroll);
        Assert.Equal(0.66f, Value(game));
        Assert.True(Dot(game, 3));
    }

    [Fact]
    public void SwipeSnapsOnlyNearAStopAndTheStopSilencesItsNeighbours()
    {
        using var game = new Game();
        game.ToMenu();
        Assert.Equal("introduceDinah", Voice(game, 1).clip.name);
        // A 150-pixel swipe reaches 150/720 ≈ 0.208, too far from both 0 and 0.33 to snap. The
        // list stays where it was dragged and the first voice keeps playing.
        game.Do("drag SliderArea -150 0", "wait 0.3");
        Assert.Equal(150f / 720, Value(game), 3);
        Assert.True(Voice(game, 1).isPlaying);
        // A further 105 pixels adds up to 255/720 ≈ 0.354, which snaps to 0.33. Reaching the stop
        // plays only the second voice.
        game.Do("drag SliderArea -105 0", "wait 0.3");
        Assert.Equal(0.33f, Value(game));
        Assert.True(Dot(game, 2));
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(1, 4).Select(i => Voice(game, i).isPlaying));
    }

    [Fact]
    public void CharacterClickOpensTheDressUpSceneWithThatCharacter()
    {
        using var game = new Game();
        // The unlock key for character 4 is set before start. Menu numbers start at 1 while
        // redBrojLika starts at 0, so Character4Click gives 3.
        PlayerPrefs.SetString("Otkljucan4", "aaaaa");
        game.ToMenu().Do("call Glavni Character4Click");
        Assert.Equal(3, ButtonManager.redBrojLika);
        // Opening a character shows the interstitial first. The play scene arrives only after the
        // wait.
        Assert.Contains("Eclipse_Reklame(\"Ulaz\")", game.Android);
        Assert.Equal("ScenaMain", Application.loadedLevelName);
        game.Do("wait 3.2");
        Assert.Equal("ScenaPlay", Application.loadedLevelName);
        Assert.True(game.Active("Scena4"));
        Assert.False(game.Active("Scena1"));
    }

    [Fact]
    public void LockedCharacterIsUnlockedOnlyByAReadyRewardVideo()
    {
        using var game = new Game();
        // With a video ready, clicking the locked character 3 opens the prompt offering the video.
        game.ToMenu().Do("call AdTools IZ_AS_DaLiImaVideo ima", "call Glavni Character3Click");
        Assert.True(game.Active("PitalicaVideo"));
        Assert.Equal("W a t c h  v i d e o \n a n d  u n l o c k ?", game.Get<Text>(WatchText).text);
        Assert.True(game.Active(Watch));
        // Watching stores the unlock value, hides the lock icon and the prompt, and keeps the menu
        // scene.
        game.Do("call Glavni pustiVideoReweard");
        Assert.Contains("ShowRewardVide0(\"\")", game.Android);
        Assert.Equal("aaaaa", PlayerPrefs.GetString("Otkljucan3"));
        Assert.False(Locked(game, 3));
        Assert.False(game.Active("PitalicaVideo"));
        Assert.Equal("ScenaMain", Application.loadedLevelName);
        // With no video ready, the prompt becomes a locked notice with no Watch button. The same
        // call then unlocks nothing.
        game.Do("call AdTools IZ_AS_DaLiImaVideo nema", "call Glavni Character2Click");
        Assert.Equal("L O C K E D !", game.Get<Text>(WatchText).text);
        Assert.False(game.Active(Watch));
        game.Do("call Glavni pustiVideoReweard");
        Assert.False(PlayerPrefs.HasKey("Otkljucan2"));
        // After a reload, the locks come from PlayerPrefs: character 3 stays open and character 2
        // stays locked.
        Engine.LoadScene("ScenaMain");
        Assert.False(Locked(game, 3));
        Assert.True(Locked(game, 2));
    }

    [Fact] // the Watch button hidden by a "locked" prompt must come back
    public void AVideoReadyAfterALockedPromptOffersTheWatchButton()
    {
        using var game = new Game();
        // First comes a locked prompt while no video is ready, closed with the back key, then the
        // same click once a video is ready.
        game.ToMenu().Do("call Glavni Character2Click", "key Escape");
        game.Do("call AdTools IZ_AS_DaLiImaVideo ima", "call Glavni Character2Click");
        Assert.True(game.Active(Watch));
        Assert.Equal("W a t c h  v i d e o \n a n d  u n l o c k ?", game.Get<Text>(WatchText).text);
    }

    [Fact]
    public void DevicePurchasesUnlockTheirOwnCharacterAndLockAllClearsTheKeys()
    {
        using var game = new Game();
        game.ToMenu();
        // Kupljen k unlocks only character k + 1, and the lock icons update with no reload. After
        // Kupljen1 only character 2 is open, after Kupljen2 characters 2 and 3 are, and after
        // Kupljen3 all three are.
        for (int k = 1; k <= 3; k++)
        {
            game.Do($"call Komunikacija Kupljen{k} x");
            Assert.Equal("aaaaa", PlayerPrefs.GetString("Otkljucan" + (k + 1)));
            Assert.Equal(Enumerable.Range(2, 3).Select(c => c > k + 1), Enumerable.Range(2, 3).Select(c => Locked(game, c)));
        }
        // After ZakljucajSve each key reads as an empty string, and after a reload all three
        // characters are locked. OtkljucajSve from the device then unlocks all three again.
        game.Do("call Glavni ZakljucajSve");
        Engine.LoadScene("ScenaMain");
        for (int c = 2; c <= 4; c++)
        {
            Assert.Equal("", PlayerPrefs.GetString("Otkljucan" + c));
            Assert.True(Locked(game, c));
        }
        game.Do("call Komunikacija OtkljucajSve x");
        Assert.All(new[] { 2, 3, 4 }, c => Assert.Equal("aaaaa", PlayerPrefs.GetString("Otkljucan" + c)));
        Engine.LoadScene("ScenaMain");
        Assert.All(new[] { 2, 3, 4 }, c => Assert.False(Locked(game, c)));
    }

    [Fact]
    public void MusicAndSoundButtonsFlipTheirSettingsIconsAndClicks()
    {
        using var game = new Game();
        game.ToMenu();
        // Music (zvuk) and sound both start at 1.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("zvuk"), PlayerPrefs.GetInt("sound")));
        // Tapping the music ON icon sets zvuk to 0, shows the OFF icon and deactivates HomeMusic.
        // Tapping OFF reverses all three.
        game.Do("tap btnMusicON");
        Assert.Equal(0, PlayerPrefs.GetInt("zvuk"));
        Assert.True(game.Active(Side + "btnMusic/btnMusicOFF"));
        Assert.False(game.Active(Side + "btnMusic/btnMusicON"));
        Assert.False(game.Active("HomeMusic"));
        game.Do("tap btnMusicOFF");
        Assert.Equal(1, PlayerPrefs.GetInt("zvuk"));
        Assert.True(game.Active(Side + "btnMusic/btnMusicON"));
        Assert.True(game.Active("HomeMusic"));
        Assert.True(Voice(game, 1).isPlaying);
        // Turning sound off mutes the voice that is already playing by setting its volume to 0.
        game.Do("tap btnSoundON");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0f, Voice(game, 1).volume); // Dinah's introduction goes quiet at once
        Assert.True(game.Active(Side + "btnSound/btnSoundOFF"));
        Assert.False(game.Active(Side + "btnSound/btnSoundON"));
        game.Do("tap btnSoundOFF");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(game.Active(Side + "btnSound/btnSoundON"));
        // Each tap clicks first: the three taps made while sound was on were heard, the last was not.
        Assert.Equal(3, game.Get<AudioSource>("Sound/Click").timesPlayed);
    }

    [Fact]
    public void WithSoundOffVoicesAndClicksStaySilent()
    {
        using var game = new Game();
        // Sound is off before the menu starts, so the scene opens muted: the OFF icon shows, the
        // voice volume is 0 and the click source is disabled.
        PlayerPrefs.SetInt("sound", 0);
        game.ToMenu();
        Assert.True(game.Active(Side + "btnSound/btnSoundOFF"));
        Assert.Equal(0f, Voice(game, 1).volume);
        Assert.False(game.Get<AudioSource>("Sound/Click").enabled);
        // Moving to character 2 loads its clip but does not play it, and the click is not played
        // either.
        game.Do("call Glavni BtnK2 " + Scroll, "call Sound PlayClickSound");
        Assert.Equal("introduceAria", Voice(game, 2).clip.name);
        Assert.False(Voice(game, 2).isPlaying);
        Assert.Equal(0, game.Get<AudioSource>("Sound/Click").timesPlayed);
        // The tap that turns sound on clicks before the switch, so it stays silent. That leaves
        // the count at 1, from PlayClickSound alone.
        game.Do("tap btnSoundOFF", "call Glavni BtnK3 " + Scroll, "call Sound PlayClickSound");
        Assert.True(Voice(game, 3).isPlaying);
        Assert.Equal(1, game.Get<AudioSource>("Sound/Click").timesPlayed);
        game.Do("call Glavni BtnK4 " + Scroll);
        // Only the voice of the current stop is playing.
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(i => Voice(game, i).isPlaying));
        Assert.Equal(0.9f, Voice(game, 4).volume); // turned on here, not only at the scene's start
    }

    [Fact]
    public void SettingsSlideTheSideButtonsAndAboutOpensAndCloses()
    {
        using var game = new Game();
        string[] side = { "btnMusic", "btnSound", "btnAbout" };
        game.ToMenu().Do("tap btnSettings");
        // The first settings tap fires trigger on each side button animator, and the second fires
        // triggerDesno.
        Assert.All(side, b => Assert.Equal("trigger", game.Get<Animator>(Side + b).triggers.Last()));
        game.Do("tap btnSettings");
        Assert.All(side, b => Assert.Equal("triggerDesno", game.Get<Animator>(Side + b).triggers.Last()));
        game.Do("tap btnAbout");
        // Opening About reports the tap and disables both the share collider and character taps.
        Assert.True(game.Active("AboutDialog"));
        Assert.Contains("callFlurry(\"ScenaBiranje***btnAbout\")", game.Android);
        Assert.False(Collider(game, "btnShare"));
        Assert.False(CharTaps(game));
        // Closing brings back the banner and turns input on in stages. The share collider returns
        // between 0.25 and 0.35 s after closing, and character taps only between 0.35 and 0.55 s.
        game.Do("call Glavni CloseDialogEvent AboutDialog", "wait 0.25");
        Assert.False(game.Active("AboutDialog"));
        Assert.Equal("ShowBanner(\"\")", game.Android.Last(c => c.Contains("Banner")));
        Assert.False(Collider(game, "btnShare"));
        game.Do("wait 0.1");
        Assert.True(Collider(game, "btnShare"));
        Assert.False(CharTaps(game));
        game.Do("wait 0.2");
        Assert.True(CharTaps(game));
    }

    [Fact]
    public void BackKeyClosesOneDialogAtATimeInItsOrderThenAsksToQuit()
    {
        using var game = new Game();
        // Dialogs are listed in the order Escape closes them. All are opened at once, and after
        // the i-th press only those after the first i are still active.
        string[] order = { "QuitDialog", "AboutDialog", "ShopDialog", "RateDialog", "MoreGames", "PitalicaVideo" };
        game.ToMenu();
        foreach (string d in order) game.Obj(d).SetActive(true);
        for (int i = 1; i <= order.Length; i++)
        {
            game.Do("key Escape");
            Assert.Equal(order.Skip(i), order.Where(game.Active));
        }
        Assert.Equal(14f, Camera.main.orthographicSize);
        Assert.True(CharTaps(game));
        // One more Escape with nothing open brings up the quit dialog, which blocks character
        // taps. QuitGame then sets Player.Quit and logs [quit].
        game.Do("key Escape");
        Assert.True(game.Active("QuitDialog"));
        Assert.False(CharTaps(game));
        game.Do("call Glavni QuitGame");
        Assert.True(game.Player.Quit);
        Assert.Contains("[quit]", game.Log);
    }

    [Fact]
    public void RateDialogOpensOnlyAtTheThirdLaunchAfterDinahsIntroductionAndRatingClosesIt()
    {
        using (var second = new Game())
        {
            // On the second launch the count goes from 1 to 2, and no rate dialog appears even
            // after the wait.
            PlayerPrefs.SetInt("brUlaza", 1);
            second.ToMenu().Do("wait 1.8");
            Assert.False(second.Active("RateDialog"));
            Assert.Equal(2, PlayerPrefs.GetInt("brUlaza"));
        }
        using var game = new Game();
        // On the third launch the dialog is not there when the menu is reached. It appears only
        // after a further 1.8 s and blocks character taps.
        PlayerPrefs.SetInt("brUlaza", 2);
        game.ToMenu();
        Assert.False(game.Active("RateDialog"));
        game.Do("wait 1.8");
        Assert.True(game.Active("RateDialog"));
        Assert.Equal(4, PlayerPrefs.GetInt("brUlaza"));
        Assert.False(CharTaps(game));
        // Rating sends Rate to the device and closes the dialog, and character taps return within
        // 0.55 s.
        game.Do("call Glavni btnRateUs true");
        Assert.Contains("Rate(\"\")", game.Android);
        Assert.False(game.Active("RateDialog"));
        game.Do("wait 0.55");
        Assert.True(CharTaps(game));
    }

    [Fact]
    public void ShareAndLinkButtonsReachTheDeviceOrOpenTheirPages()
    {
        using var game = new Game();
        // The site and privacy links open as pages, in that order. Share, rate, the page link and
        // more games go to the device instead.
        game.ToMenu().Do("tap btnShare", "tap btnRateMain", "call Glavni btnSite", "call Glavni btnFacebook",
            "call Glavni btnPrivacyPolicy", "call Glavni btnMoreGames");
        Assert.Equal(new[] { "http://studio.example/", "https://www.facebook.com/notes/example-studio/privacy-policy/0000000000000000" }, game.Opened);
        foreach (string c in new[] { "Share(\"\")", "Rate(\"\")", "FaceLike(\"https://www.facebook.com/ExampleStudioPage/\")", "MoreGames(\"\")" })
            Assert.Contains(c, game.Android);
    }
}
