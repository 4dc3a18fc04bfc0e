/*
 * Xunit tests drive the dress-up play scene through a Game object. Each test creates a Game in a
 * using block, reaches the play scene (mostly via ToPlay with a character index), and sends
 * scripted "tap", "call", "key" and "wait" commands through Do. It then inspects scene objects,
 * PlayerPrefs, recorded Android calls and opened links. The static helpers read sprite resource
 * paths, lock visibility and the lock keys in ButtonManager.lockedItems, so assertions compare the
 * scene with the game's own data. Some tests seed PlayerPrefs or files before entering the scene,
 * because the scene reads them when it starts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Child paths are built by appending "/Button"+i, "/Image"+i or "/Katanac"+i to these two
    /// container paths.
    /// </summary>
    const string El = "Canvas/Panel/ScrollViewElementi/Elementi", Locks = "Canvas/Panel/ScrollViewElementi/Katanci";
    /// <summary>
    /// Category index k maps to Folders[k], the part name under a character and in resource paths.
    /// Entries equal to "-----" are skipped where categories are walked.
    /// </summary>
    static readonly string[] Folders = { "Haljine", "Majice", "Suknje", "Pantalone", "Rukavice", "Carape", "Cipele", "Dodaci", "-----", "Kosa", "-----", "Naocare", "-----", "Ogrlice" };

    /// <summary>
    /// Yields null when the renderer has no sprite, which lets tests assert that a part is empty.
    /// </summary>
    static string Res(Game g, string path) => g.Get<SpriteRenderer>(path).sprite?.resourcePath;
    /// <summary>
    /// Tests read the sprite name "active" or "normal" to tell which button is highlighted.
    /// </summary>
    static string Img(Game g, string path) => g.Get<Image>(path).sprite?.name;
    /// <summary>
    /// Uses activeSelf rather than hierarchy state, so each lock's own flag is read even while its
    /// container is hidden.
    /// </summary>
    static bool[] LockState(Game g) => Enumerable.Range(0, 6).Select(i => g.Obj(Locks + "/Katanac" + i).activeSelf).ToArray();

    // Lock i is expected where lockedItems lists item i+1 of that category for the character.
    static bool[] Listed(int lik, int cat) => Enumerable.Range(0, 6).Select(i => ButtonManager.lockedItems.Contains("*L" + lik + "K" + cat + "E" + (i + 1).ToString("00") + "*")).ToArray();

    [Fact]
    public void SceneStartShowsChosenCharacterWithAnimatedHairFirstBackgroundAndSlidesCategoriesIn()
    {
        using var game = new Game();
        // Set before the scene loads so that character index 2 is shown. The asserts expect
        // Scena3/Character3 and every other scene to be inactive.
        ButtonManager.redBrojLika = 2;
        Engine.LoadScene("ScenaPlay");
        // Half a second in, the category scroll bar is still sliding, so its value must lie
        // strictly inside the range.
        game.Do("wait 0.5");
        float mid = game.Get<Scrollbar>("Canvas/Panel/Scroll View/Scrollbar").value;
        Assert.InRange(mid, 0.01f, 0.99f);
        var frames = new HashSet<string>();
        // Samples the hair sprite eight times 0.15 s apart (1.2 s in all). More than one distinct
        // path proves the hair animates, and by the end the slide has reached 0.
        for (int i = 0; i < 8; i++) { frames.Add(Res(game, "Scena3/Character3/Kosa")); game.Do("wait 0.15"); }
        Assert.Equal(0f, game.Get<Scrollbar>("Canvas/Panel/Scroll View/Scrollbar").value);
        Assert.True(game.Active("Scena3/Character3"));
        Assert.False(game.Obj("Scena1").activeSelf || game.Obj("Scena2").activeSelf || game.Obj("Scena4").activeSelf);
        Assert.Equal(ButtonManager.dressUpPos, game.Obj("Scena3").transform.localPosition);
        Assert.True(frames.Count > 1);
        Assert.All(frames, f => Assert.StartsWith("Odeca/Philip/Kosa/1/", f));
        Assert.Equal("Pozadine/0", Res(game, "Pozadina"));
        // An empty Engine.errors means nothing was logged as an error during scene start.
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void CategoryClickOpensItsIconsLocksAndHighlight()
    {
        using var game = new Game();
        // Category 3 is Folders[3], so the icons are Pantalone/01..06. The highlighted button is
        // Button4, one above the category index.
        game.ToPlay(0).Do("call Skripta onBtnCategoryClick 3");
        Assert.True(game.Active(El) && game.Active(Locks));
        for (int i = 0; i < 6; i++)
            Assert.Equal("Ikone/Character0/Pantalone/0" + (i + 1), game.Get<Image>(El + "/Button" + i + "/Image" + i).sprite.resourcePath);
        // For example, lock 0 must be shown exactly when lockedItems contains "*L0K3E01*".
        Assert.Equal(Listed(0, 3), LockState(game));
        // Guards against a vacuous match where no lock is listed and none is shown.
        Assert.Contains(true, LockState(game));
        Assert.Equal("active", Img(game, "CategoryHolder/Button4"));
        Assert.Equal("normal", Img(game, "CategoryHolder/Button1"));
    }

    [Fact]
    public void CategoryClosesOnSecondClickSwitchesOnOtherAndHidesAfterFiveSecondsUnlessItemPicked()
    {
        using var game = new Game();
        // A second click on the same category closes both the grid and the locks and clears the
        // highlight.
        game.ToPlay(0).Do("call Skripta onBtnCategoryClick 0", "call Skripta onBtnCategoryClick 0");
        Assert.False(game.Active(El) || game.Active(Locks));
        Assert.Equal("normal", Img(game, "CategoryHolder/Button1"));

        // Clicking another category while one is open switches straight to it without closing
        // first.
        game.Do("call Skripta onBtnCategoryClick 0", "call Skripta onBtnCategoryClick 2");
        Assert.True(game.Active(El));
        Assert.Equal("active", Img(game, "CategoryHolder/Button3"));
        Assert.Equal("normal", Img(game, "CategoryHolder/Button1"));
        Assert.Equal(Listed(0, 2), LockState(game));
        // Still open at 4.8 s but closed at 5.1 s, which brackets the roughly five-second
        // auto-hide.
        game.Do("wait 4.8");
        Assert.True(game.Active(El));
        game.Do("wait 0.3");
        Assert.False(game.Active(El) || game.Active(Locks));
        Assert.Equal("normal", Img(game, "CategoryHolder/Button3"));

        // An element picked 2 s after opening keeps the list open 8 s after opening, so a pick
        // stops the auto-hide.
        game.Do("call Skripta onBtnCategoryClick 1", "wait 2", "call Skripta onBtnElemClick 0", "wait 6");
        Assert.True(game.Active(El));
        Assert.Equal("active", Img(game, "CategoryHolder/Button2"));
    }

    [Fact]
    public void ElementClickPutsNextItemOnCharacterPlaysTheEffectThereAndReportsIt()
    {
        using var game = new Game();
        // Element index 2 dresses item 3 (index plus one). The effect jumps to a fixed world
        // position and the analytics event uses the two-digit "elem03".
        game.ToPlay(0).Do("call Skripta onBtnCategoryClick 0", "call Skripta onBtnElemClick 2");
        Assert.Equal("Odeca/Dinah/Haljine/3", Res(game, "Scena1/Character1/Haljine"));
        Assert.Equal(new Vector3(0.24f, 1.45f), game.Obj("/Efekat").transform.position);
        Assert.True(game.Get<ParticleSystem>("/Efekat").isPlaying);
        Assert.Contains("callFlurry(\"Scenaplay***elem03\")", game.Android);
        // Category 9 is Kosa. Element 4 sets hair frames under Kosa/5/, and the dress from the
        // earlier pick stays on.
        game.Do("call Skripta onBtnCategoryClick 9", "call Skripta onBtnElemClick 4", "wait 0.1");
        Assert.StartsWith("Odeca/Dinah/Kosa/5/", Res(game, "Scena1/Character1/Kosa"));
        Assert.Equal("Odeca/Dinah/Haljine/3", Res(game, "Scena1/Character1/Haljine"));
    }

    [Fact]
    public void BackgroundListElementClickAndPozButtonsChangeBackground()
    {
        using var game = new Game();
        // ClickChangeBackground while a category is open turns the grid into background icons with
        // no locks. These icons are numbered 00..05, unlike clothing icons 01..06.
        game.ToPlay(0).Do("call Skripta onBtnCategoryClick 1", "call Skripta ClickChangeBackground");
        Assert.True(game.Active(El));
        Assert.DoesNotContain(true, LockState(game));
        for (int i = 0; i < 6; i++)
            Assert.Equal("Ikone/Pozadine/0" + i, game.Get<Image>(El + "/Button" + i + "/Image" + i).sprite.resourcePath);
        // Element 4 selects Pozadine/4 and highlights its button. Majice staying null shows the
        // click dressed nothing.
        game.Do("call Skripta onBtnElemClick 4");
        Assert.Equal("Pozadine/4", Res(game, "Pozadina"));
        Assert.Equal("active", Img(game, El + "/Button4"));
        Assert.Null(Res(game, "Scena1/Character1/Majice"));
        // Each btnPozN button sets its background directly.
        game.Do("tap btnPoz2");
        Assert.Equal("Pozadine/2", Res(game, "Pozadina"));
    }

    [Fact]
    public void PozadinaButtonWorksOnlyWithRightMenuOut()
    {
        using var game = new Game();
        // With the right menu hidden, btnPozadina leaves the background unchanged.
        game.ToPlay(0).Do("tap btnPozadina");
        Assert.Equal("Pozadine/0", Res(game, "Pozadina"));
        // Once the menu is out, btnPozadina advances from 0 to 1.
        game.Do("tap btnMenu", "tap btnPozadina");
        Assert.Equal("Pozadine/1", Res(game, "Pozadina"));
        Assert.Equal("shown", game.Get<Animator>("btnDesno/ostliHolder").state);
        // After btnPoz6, the next btnPozadina tap lands on Pozadine/0.
        game.Do("tap btnPoz6", "tap btnPozadina");
        Assert.Equal("Pozadine/0", Res(game, "Pozadina"));
        // Tapping btnMenu again hides the holder, and btnPozadina is ignored once more.
        game.Do("tap btnMenu", "tap btnPozadina");
        Assert.Equal("hidden", game.Get<Animator>("btnDesno/ostliHolder").state);
        Assert.Equal("Pozadine/0", Res(game, "Pozadina"));
    }

    // Shuffled categories are 0..11 without the placeholders 8 and 10; bought ones may draw up to 5, locked ones 1..3.
    static void AssertShuffled(Game game, int bought)
    {
        // Only indices 0..11 are walked. Index 13 is checked separately below.
        for (int k = 0; k < 12; k++)
        {
            if (Folders[k] == "-----") continue;
            string res = Res(game, "Scena1/Character1/" + Folders[k]), prefix = "Odeca/Dinah/" + Folders[k] + "/";
            Assert.StartsWith(prefix, res);
            // Parses the first segment after the prefix; for example, "Odeca/Dinah/Kosa/2/x" gives
            // 2. The bought category may reach 5, the others only 3.
            Assert.InRange(int.Parse(res.Substring(prefix.Length).Split('/')[0]), 1, k == bought ? 5 : 3);
        }
        // Shuffle never dresses Ogrlice.
        Assert.Null(Res(game, "Scena1/Character1/Ogrlice"));
    }

    [Fact]
    public void ShuffleDressesShuffledCategoriesLockedOnesOnlyFirstThreeAndChangesBackground()
    {
        using var game = new Game();
        // Seeded before entering the scene so that category 2 counts as bought for character 0.
        PlayerPrefs.SetInt("Kupljeno_L0K2", 1);
        // The 1.5 s wait lets the shuffle finish before parts are read.
        game.ToPlay(0).Do("tap btnShuffle", "wait 1.5");
        AssertShuffled(game, 2);
        Assert.Equal("Pozadine/1", Res(game, "Pozadina"));
        Assert.True(game.Get<ParticleSystem>("Pozadina/Efekat").isPlaying);
        // Seven more rounds sample the random draws repeatedly against the same limits.
        for (int n = 0; n < 7; n++)
        {
            game.Do("tap btnShuffle", "wait 1.5");
            AssertShuffled(game, 2);
        }
    }

    [Fact]
    public void UnlockAllBuysOpenCategoryOnlyWithVideoReady()
    {
        using var game = new Game();
        // Goes through the main menu: Character1Click followed by a 3.5 s wait lands in ScenaPlay
        // with category 1 open.
        game.ToMenu().Do("call Glavni Character1Click", "wait 3.5", "call Skripta onBtnCategoryClick 1");
        Assert.Equal("ScenaPlay", Application.loadedLevelName);
        Assert.Equal(Listed(0, 1), LockState(game));
        // Without a ready video, unlock-all changes no lock, shows no ad and stores no purchase
        // key.
        game.Do("call Skripta btnClickUnlockAll");
        Assert.Equal(Listed(0, 1), LockState(game));
        Assert.DoesNotContain("ShowRewardVide0(\"\")", game.Android);
        Assert.False(PlayerPrefs.HasKey("Kupljeno_L0K1"));

        // The AdTools callback with "ima" marks a video as ready. The retry then shows the reward
        // video, hides every lock and stores Kupljeno_L0K1 = 1.
        game.Do("call AdTools IZ_AS_DaLiImaVideo ima", "call Skripta btnClickUnlockAll");
        Assert.Contains("ShowRewardVide0(\"\")", game.Android);
        Assert.DoesNotContain(true, LockState(game));
        Assert.Equal(1, PlayerPrefs.GetInt("Kupljeno_L0K1"));
        // Category 0 keeps its listed locks while category 1 stays unlocked on return, so the
        // purchase covers only the category that was open.
        game.Do("call Skripta onBtnCategoryClick 0");
        Assert.Equal(Listed(0, 0), LockState(game));
        Assert.Contains(true, LockState(game));
        game.Do("call Skripta onBtnCategoryClick 1");
        Assert.DoesNotContain(true, LockState(game));
    }

    [Fact]
    public void PlaySceneButtonsOpenAndCloseDialogsAndHomeGoesThroughLoading()
    {
        using var game = new Game();
        game.ToPlay(0).Do("tap btnSettings");
        Assert.Equal("btnMusic_levo", game.Get<Animator>("DugmiciDesno/btnMusic").state);
        // Rate opens GlavnaBiranje.linkRateUs, and share goes to the device as Share("").
        game.Do("tap btnRate", "tap btnShareGame");
        Assert.Contains(GlavnaBiranje.linkRateUs, game.Opened);
        Assert.Contains("Share(\"\")", game.Android);

        // The About dialog needs 0.5 s to appear and hides the banner.
        game.Do("tap btnAbout", "wait 0.5");
        Assert.True(game.Active("AboutDialog"));
        Assert.Contains("HideBanner(\"\")", game.Android);
        game.Do("tap btnCloseAbout");
        Assert.False(game.Active("AboutDialog"));

        // More Games hides MainScena/Buttons. Closing it brings btnHome back and resets the camera
        // size to 14.
        game.Do("tap btnMoreGames");
        Assert.True(game.Active("MoreGames"));
        Assert.False(game.Obj("MainScena/Buttons").activeSelf);
        game.Do("tap btnCloseMoreGames");
        Assert.False(game.Active("MoreGames"));
        Assert.True(game.Active("MainScena/Buttons/Dole/btnHome"));
        Assert.Equal(14f, Camera.main.orthographicSize);
        game.Do("wait 0.5"); // closed before the side buttons were switched off: they come back on
        Assert.True(game.Get<BoxCollider>("DugmiciDesno/btnAbout").enabled);

        // Home first loads Loading after 1.1 s and resets ButtonManager.buttonsDole to 0.
        // ScenaMain follows 2.1 s later.
        game.Do("tap btnMenu", "tap btnHome", "wait 1.1");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(0, ButtonManager.buttonsDole);
        game.Do("wait 2.1");
        Assert.Equal("ScenaMain", Application.loadedLevelName);
    }

    [Fact]
    public void TapOnTheCharacterMakesHerTalkOnlyWithSoundOn()
    {
        using var game = new Game();
        // Sound must be on before the tap for the voice to play and the analytics event to be
        // sent.
        PlayerPrefs.SetInt("sound", 1);
        var voice = game.ToPlay(0).Do("tap Character1").Get<AudioSource>("Scena1/Character1");
        Assert.True(voice.isPlaying);
        Assert.Contains("callFlurry(\"Scenaplay***Character1\")", game.Android);
        // After sound is turned off and the first line has had 2.1 s, a second tap does not play
        // again, so timesPlayed stays at 1.
        PlayerPrefs.SetInt("sound", 0);
        game.Do("wait 2.1", "tap Character1");
        Assert.Equal(1, voice.timesPlayed);
    }

    [Fact]
    public void AboutOpensAgainAfterClosingItWithItsButton()
    {
        using var game = new Game();
        // Checks that About can be reopened after its close button, with the 0.5 s waits for each
        // transition.
        game.ToPlay(0).Do("tap btnAbout", "wait 0.5", "tap btnCloseAbout", "wait 0.5", "tap btnAbout");
        Assert.True(game.Active("AboutDialog"));
    }

    [Fact]
    public void MusicAndSoundTogglesFlipPrefsAndIconsAndClicksSoundOnlyWhenOn()
    {
        using var game = new Game();
        game.ToPlay(0);
        var klik = game.Get<AudioSource>("Voice/Klik");
        // Each tap on btnMusicON flips "zvuk": the first sets 1, the second sets 0 and hides
        // BackMusic with its icon. btnMusicOFF turns music back on.
        game.Do("tap btnMusicON");
        Assert.Equal(1, PlayerPrefs.GetInt("zvuk"));
        Assert.True(game.Active("BackMusic") && game.Active("btnMusic/btnMusicON"));
        game.Do("tap btnMusicON");
        Assert.Equal(0, PlayerPrefs.GetInt("zvuk"));
        Assert.False(game.Active("BackMusic") || game.Obj("btnMusic/btnMusicON").activeSelf);
        game.Do("tap btnMusicOFF");
        Assert.True(game.Active("BackMusic") && game.Active("btnMusic/btnMusicON") && !game.Obj("btnMusic/btnMusicOFF").activeSelf);

        // The click plays only on the tap made while sound was already on. The first tap turns
        // sound on silently; the second turns it off and clicks once.
        game.Do("tap btnSoundON");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0, klik.timesPlayed);
        game.Do("tap btnSoundON");
        Assert.Equal(1, klik.timesPlayed);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(game.Active("btnSound/btnSoundOFF") && !game.Obj("btnSound/btnSoundON").activeSelf);
        // btnSoundOFF turns sound back on without a click. The shuffle then plays its own
        // KlikShuffle source once, while klik stays at 1.
        game.Do("tap btnSoundOFF", "tap btnShuffle", "wait 1.5");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, klik.timesPlayed);
        Assert.Equal(1, game.Get<AudioSource>("Voice/KlikShuffle").timesPlayed);
    }

    [Fact]
    public void BackKeyClosesTopLayerInOrderThenGoesToMainMenu()
    {
        using var game = new Game();
        // Escape closes the photo choice opened by btnKamera, shows the category panel again and
        // moves the buttons back to (0, -25, -3).
        game.ToPlay(0).Do("tap btnKamera", "key Escape");
        Assert.False(game.Active("MenuChoose"));
        Assert.True(game.Active("Canvas/Panel"));
        Assert.Equal(new Vector3(0, -25, -3), game.Obj("MainScena/Buttons").transform.localPosition);

        // After Escape on About and 0.5 s, the side About collider is enabled again.
        game.Do("tap btnAbout", "wait 0.5", "key Escape", "wait 0.5");
        Assert.False(game.Active("AboutDialog"));
        Assert.True(game.Get<BoxCollider>("DugmiciDesno/btnAbout").enabled);

        game.Do("tap btnMoreGames");
        // The shop is forced open on top of More Games. Each Escape closes only the topmost layer.
        game.Obj("ShopDialog").SetActive(true);
        game.Do("key Escape");
        Assert.False(game.Active("ShopDialog"));
        Assert.True(game.Active("MoreGames"));
        game.Do("key Escape", "wait 0.5");
        Assert.False(game.Active("MoreGames"));
        Assert.True(game.Active("MainScena/Buttons/Dole/btnHome"));
        Assert.True(game.Get<BoxCollider>("DugmiciDesno/btnAbout").enabled);
        Assert.Equal(14f, Camera.main.orthographicSize);
        Assert.Equal("ScenaPlay", Application.loadedLevelName);

        // With no layer open, Escape leaves through Loading to ScenaMain, as Home does.
        game.Do("key Escape", "wait 1.1");
        Assert.Equal("Loading", Application.loadedLevelName);
        game.Do("wait 2.1");
        Assert.Equal("ScenaMain", Application.loadedLevelName);
    }

    [Fact]
    public void LoadPhotoShowsImagePickedOnDeviceAndBackKeyDoesNothing()
    {
        using var game = new Game();
        // btnKamera hides the category panel and moves the buttons to (0, 40, 0).
        game.ToPlay(0).Do("tap btnKamera");
        Assert.True(game.Active("MenuChoose"));
        Assert.False(game.Active("Canvas/Panel"));
        Assert.Equal(new Vector3(0, 40, 0), game.Obj("MainScena/Buttons").transform.localPosition);
        // The UcitajSliku call stands in for the device callback after load photo. The device
        // receives pickImage().
        game.Do("tap btnLoadPhoto", "call Komunikacija UcitajSliku");
        Assert.False(game.Active("MenuChoose"));
        Assert.True(game.Active("MenuSlikanje/UcitavanjeGame"));
        Assert.Contains("pickImage()", game.Android);

        // A 3×2 red PNG is written into game.Data and its path is passed through PutanjaSlike.
        // Pixel index 5 is the last of the 3*2 pixels.
        var tex = new Texture2D(3, 2);
        tex.SetPixels(Enumerable.Repeat(new Color(1f, 0f, 0f, 1f), 6).ToArray());
        string path = Path.Combine(game.Data, "picked.png");
        File.WriteAllBytes(path, tex.EncodeToPNG());
        game.Do("call Komunikacija PutanjaSlike \"" + path + "\"");
        var shown = game.Get<SpriteRenderer>("MenuSlikanje/UcitavanjeGame").sprite.texture;
        Assert.Equal((3, 2), (shown.width, shown.height));
        Assert.Equal(new Color(1f, 0f, 0f, 1f), shown.GetPixels()[5]);

        // While the loaded photo is shown, Escape neither leaves the scene nor closes
        // MenuSlikanje.
        game.Do("key Escape", "wait 1.5");
        Assert.Equal("ScenaPlay", Application.loadedLevelName);
        Assert.True(game.Active("MenuSlikanje"));
    }

    [Fact]
    public void TakePhotoOpensPhotoSessionAndCloseMenuChooseRestoresButtons()
    {
        using var game = new Game();
        // Closing the choice menu restores the panel. Take photo then opens Slikanje alone.
        game.ToPlay(0).Do("tap btnKamera", "tap btnCloseMenuChoose");
        Assert.False(game.Active("MenuChoose"));
        Assert.True(game.Active("Canvas/Panel"));
        game.Do("tap btnKamera", "tap btnTakePhoto");
        Assert.True(game.Active("MenuSlikanje/Slikanje"));
        Assert.False(game.Active("MenuChoose") || game.Obj("MenuSlikanje/UcitavanjeGame").activeSelf);
    }

    /// <summary>
    /// LoadImage replaces the 2×2 placeholder with the file's real size. Pixels come back row by
    /// row from the bottom-left, as Texture2D.GetPixels orders them.
    /// </summary>
    static Color[] Saved(string file, out int w, out int h)
    {
        var tex = new Texture2D(2, 2);
        Assert.True(tex.LoadImage(File.ReadAllBytes(file)));
        w = tex.width; h = tex.height;
        return tex.GetPixels();
    }

    // Watermark (fully transparent) scaled to the screen width keeps its aspect; covered rows get +0.3.
    static void AssertWatermarked(string file)
    {
        // Because GetPixels starts at the bottom row, the watermark covers the first rows. For
        // example, a 200×400 mark at w = 720 covers 360 rows. The checks sample the first and last
        // covered pixel (0.8) and the first uncovered and top-left pixel (0.5), to two decimals.
        Color[] px = Saved(file, out int w, out int h);
        var mark = Resources.Load<Texture2D>("Watermark");
        int rows = (int)((float)mark.height / mark.width * w);
        Assert.Equal((720, 1280), (w, h));
        Assert.Equal(0.8f, px[0].r, 2);
        Assert.Equal(0.8f, px[(rows - 1) * w + w - 1].g, 2);
        Assert.Equal(0.5f, px[rows * w].b, 2);
        Assert.Equal(0.5f, px[(h - 1) * w].r, 2);
    }

    [Fact]
    public void SaveCapturesWatermarkedPhotoShowsItAndHandsItToTheDevice()
    {
        using var game = new Game();
        // During capture the hair animation is disabled, and Save triggers the "Save" ad call.
        game.ToPlay(0).Do("tap btnSave", "wait 0.5");
        Assert.False(game.Get<Animation>("Character1/Kosa").enabled);
        Assert.Contains("Eclipse_Reklame(\"Save\")", game.Android);
        // After 2.5 s more, Photo01.png exists, "brojka" is 1 and the end screen shows a 720×1280
        // texture while Scena1 is hidden.
        game.Do("wait 2.5");
        string file = Path.Combine(game.Data, "Travel Dress Up Games", "Photo01.png");
        AssertWatermarked(file);
        Assert.Equal(1, PlayerPrefs.GetInt("brojka"));
        var shown = game.Get<MeshRenderer>("ZadnjiEkran/Dialog").material.mainTexture;
        Assert.Equal((720, 1280), (shown.width, shown.height));
        Assert.True(game.Active("ZadnjiEkran/Ram") && game.Active("ZadnjiEkran/BtnHolder"));
        Assert.False(game.Obj("Scena1").activeSelf);

        // Each end-screen action passes the saved file's full path to the device.
        game.Do("tap btnShareFBZE", "tap btnWallpaper", "tap btnSaveToGallery");
        foreach (string call in new[] { "SharePhoto", "Wallpaper", "SaveToGallery" })
            Assert.Contains(call + "(\"" + file + "\")", game.Android);

        // Restart hides the end screen, re-enables the hair animation and puts Scena1 and the
        // buttons back in their dress-up positions.
        game.Do("tap btnRestartZE");
        Assert.False(game.Obj("ZadnjiEkran").activeSelf);
        Assert.True(game.Active("Scena1/Character1") && game.Active("Canvas/Panel"));
        Assert.True(game.Get<Animation>("Character1/Kosa").enabled);
        Assert.Equal(ButtonManager.dressUpPos, game.Obj("Scena1").transform.localPosition);
        Assert.Equal(new Vector3(0, -25, -3), game.Obj("MainScena/Buttons").transform.localPosition);
    }

    [Fact]
    public void FinishSkipsExistingPhotoNumbersAndBackKeyAndHomeRestoreTheScene()
    {
        using var game = new Game();
        string dir = Path.Combine(game.Data, "Travel Dress Up Games");
        Directory.CreateDirectory(dir);
        // With "brojka" at 4 and Photo05.png already present, the next number 5 is taken, so the
        // photo is saved as Photo06 and 6 is stored. ToPlay(1) shows Scena2.
        File.WriteAllBytes(Path.Combine(dir, "Photo05.png"), new byte[] { 1 });
        PlayerPrefs.SetInt("brojka", 4);
        game.ToPlay(1).Do("tap btnFinish", "wait 3");
        Assert.Contains("Eclipse_Reklame(\"GameOver_A\")", game.Android);
        AssertWatermarked(Path.Combine(dir, "Photo06.png"));
        Assert.Equal(6, PlayerPrefs.GetInt("brojka"));

        // More Games opened from the end screen hides its dialog, and closing it brings the dialog
        // back.
        game.Do("tap MoreGamesZE");
        Assert.True(game.Active("MoreGames"));
        Assert.False(game.Active("ZadnjiEkran/Dialog"));
        game.Do("tap btnCloseMoreGames");
        Assert.True(game.Active("ZadnjiEkran/Dialog"));
        game.Do("tap btnRateZE", "tap btnShareZE");
        Assert.Contains(GlavnaBiranje.linkRateUs, game.Opened);
        Assert.Contains("Share(\"\")", game.Android);

        // Escape on the end screen returns to the dressed scene inside ScenaPlay rather than to
        // the main menu.
        game.Do("key Escape", "wait 1.5");
        Assert.Equal("ScenaPlay", Application.loadedLevelName);
        Assert.False(game.Obj("ZadnjiEkran").activeSelf);
        Assert.True(game.Active("Scena2/Character2"));

        // The counter now at 6 makes the next finish write Photo07.
        game.Do("tap btnFinish", "wait 3");
        AssertWatermarked(Path.Combine(dir, "Photo07.png"));
        // Home on the end screen also returns to the play scene with the panel visible.
        game.Do("tap btnHomeZE", "wait 1.5");
        Assert.False(game.Obj("ZadnjiEkran").activeSelf);
        Assert.True(game.Active("Scena2/Character2") && game.Active("Canvas/Panel"));
        Assert.Equal("ScenaPlay", Application.loadedLevelName);
    }
}
