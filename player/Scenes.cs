/*
 * Builds the game's four scenes in code by path through Builder. Register stores the more-games
 * server address and names one builder per scene. Each builder starts with B.Begin so that paths
 * and button places from the previous scene are forgotten, then creates objects, adds the game's
 * scripts and assigns the public fields those scripts read. Objects a scene starts with hidden are
 * either made inactive or switched off after their children are built. Dialogs put a full-screen
 * darkened collider at a smaller z than the buttons behind it, and their own buttons smaller
 * still.
 */
using UnityEngine;
using UnityEngine.UI;
using B = Builder;

/// <summary>
/// The four scenes that the game loads, made in code as their scene files would hold them: the
/// objects the scripts find or are given, the game's scripts on them and their public fields set.
/// </summary>
static class Scenes
{
    /// <summary>
    /// folders[k] pairs with category button k + 1 in ScenaPlay. The three "-----" slots at indexes
    /// 8, 10 and 12 match Button9, Button11 and Button13, which ScenaPlay hides, and each
    /// MenjajTeksturu's delovi uses the same indexes.
    /// </summary>
    static readonly string[] folders = { "Haljine", "Majice", "Suknje", "Pantalone", "Rukavice", "Carape", "Cipele", "Dodaci", "-----", "Kosa", "-----", "Naocare", "-----", "Ogrlice" };
    /// <summary>
    /// Register sets this before any scene is built, and Splash hands it to UcitajSaServera.
    /// </summary>
    static string serverPath;

    public static void Register(string server)
    {
        serverPath = server;
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("ScenaMain", ScenaMain);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("ScenaPlay", ScenaPlay);
    }

    static void Splash()
    {
        // Clears Builder's path cache and grid counter so the new scene reuses no object or place
        // from the last one.
        B.Begin();
        B.Camera(5);
        B.Add<SpriteRenderer>("Splash/image");
        var splash = B.Add<Splash>("Splash");
        var server = B.Add<UcitajSaServera>("UcitajSaServera");
        // UcitajSaServera gets the server address and a status text of its own. Splash is given
        // that script's object, not the script.
        server.serverPath = serverPath;
        server.info = B.Add<TextMesh>("UcitajSaServera/info");
        splash.ucitajSaServera = server.gameObject;
        // Both ad scripts sit on one AdTools object, since Add reuses the object already made for
        // that path.
        B.Add<Adtools_3>("AdTools");
        B.Add<AD_tools2>("AdTools");
    }

    static void Loading()
    {
        B.Begin();
        B.Camera(14);
        B.Add<SpriteRenderer>("Background/LOADING");
        B.Add<TextMesh>("LoadingText").text = "Loading...";
        // LoadingScript is given the object that holds the text, not the TextMesh itself.
        B.Add<LoadingScript>("LoadingScript").textLoading = B.Obj("LoadingText");
    }

    /// <summary>
    /// A clip with no AudioSource of its own, one channel with seconds × 44100 samples: 2 seconds
    /// gives 88200.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static void ScenaMain()
    {
        B.Begin();
        B.Camera(14);
        B.Add<SpriteRenderer>("Background");
        var flurry = B.Add<DugmiciKomunikacija>("DugmiciKomunikacija");
        var komunikacija = B.Add<Komunikacija>("Komunikacija");
        var music = B.Audio("HomeMusic", "homeMusic", 60);
        var sound = B.Add<Sound>("Sound");
        sound.homeScena = music;
        sound.click = B.Audio("Sound/Click", "click", 0.2f);
        sound.introduceDinah = Clip("introduceDinah", 2);
        sound.introduceAria = Clip("introduceAria", 2);
        sound.introducePhilip = Clip("introducePhilip", 2);
        sound.introduceCharacter4 = Clip("introduceCharacter4", 2);

        var glavna = B.Add<GlavnaBiranje>("Glavni");
        // Komunikacija reaches the menu script through this object.
        komunikacija.Glavni = glavna.gameObject;

        // The character list: a canvas whose scroll view runs the scrollbar.
        const string list = "Characters/Holder/ScrollRect";
        // The canvas's raycaster is what GlavnaBiranje holds as the list's collider.
        glavna.charactersCollider = B.Add<GraphicRaycaster>("Characters");
        var scroll = B.Add<Scrollbar>(list + "/Scrollbar");
        // Every change of the scrollbar's value, whatever made it, reaches OnSliderChange. The
        // value itself is dropped.
        scroll.onValueChanged.AddListener(v => glavna.OnSliderChange());
        // The list sits at y −3, the same height as SliderArea below, which catches swipes over
        // it.
        B.Obj(list).transform.position = new Vector3(0, -3, 0);
        var scrollRect = B.Add<ScrollRect>(list);
        scrollRect.horizontalScrollbar = scroll;
        scrollRect.viewSize = new Vector2(16, 4);
        AudioSource[] voices = new AudioSource[4];
        for (int i = 0; i < 4; i++)
        {
            // Each character button carries that character's story AudioSource, an Animator and a
            // matching image.
            voices[i] = B.Audio(list + "/Holder/Button" + (i + 1), "voice" + (i + 1), 2);
            B.Add<Animator>(list + "/Holder/Button" + (i + 1));
            B.Add<Image>(list + "/Holder/Image" + (i + 1));
            glavna.kruzici[i] = B.Obj("Characters/Holder/Kruzici/Kruzic" + (i + 1), false);
            // Only buttons 2 to 4 have a lock, stored one place down: katanci[0] is Button2's lock
            // and katanci[2] is Button4's.
            if (i > 0) glavna.katanci[i - 1] = B.Add<Image>(list + "/Holder/Button" + (i + 1) + "/Katanac").gameObject;
        }
        glavna.prica1 = voices[0];
        glavna.prica2 = voices[1];
        glavna.prica3 = voices[2];
        glavna.prica4 = voices[3];

        // The buttons the game taps through its own raycast.
        glavna.allButtons = B.Obj("Canvas/Buttons");
        // A 15 × 4 swipe area at z 1, behind the grid buttons at z 0 as seen from the camera at z
        // −10, so a ray from the camera meets a button before it.
        glavna.swapCollider = B.Btn("Canvas/Buttons/SliderArea", new Vector3(0, -3, 1), new Vector3(15, 4, 0.1f)).transform;
        // B.Btn without a position takes the next free grid place, so the order of these calls
        // fixes where each button sits. This one is the scene's first, at slot 0: row 0, column 0,
        // position (−7, 12).
        B.Btn("Canvas/Buttons/btnSettings");
        SideButtons("Canvas/Buttons/DugmiciDesno");
        // SideButtons already made these icons, so B.Obj returns the same objects by path.
        glavna.musicON = B.Obj("Canvas/Buttons/DugmiciDesno/btnMusic/btnMusicON");
        glavna.musicOFF = B.Obj("Canvas/Buttons/DugmiciDesno/btnMusic/btnMusicOFF");
        glavna.soundON = B.Obj("Canvas/Buttons/DugmiciDesno/btnSound/btnSoundON");
        glavna.soundOFF = B.Obj("Canvas/Buttons/DugmiciDesno/btnSound/btnSoundOFF");
        B.Btn("Canvas/Buttons/btnSoundSettings");
        B.Btn("Canvas/Buttons/btnShare");
        B.Btn("Canvas/Buttons/btnRateMain");
        glavna.moreGamesDugme = B.Btn("Canvas/Buttons/btnMoreGames");
        // The particles sit on the button's own object.
        B.Particles("Canvas/Buttons/btnMoreGames", 5);
        B.Add<Animation>("Canvas/Buttons/btnMoreGames/holder").AddClip(null, "MoreGamesAnim");

        glavna.soundHome = sound;
        glavna.buttonsFlurry = flurry;
        glavna.homeSound = music.gameObject;
        glavna.komunikacija = komunikacija.gameObject;

        // Dialogs, each over a darkened layer that takes the taps meant for what lies under it.
        glavna.quitDialog = Dialog("QuitDialog");
        glavna.aboutDialog = Dialog("AboutDialog");
        glavna.rateDialog = Dialog("RateDialog");
        glavna.shopDialog = Dialog("ShopDialog");
        // Dialog buttons use z −3, in front of the darkened layer at z −2, so they get the taps
        // that the layer keeps from what lies under it.
        B.Btn("ShopDialog/btnCloseShop", -3);
        glavna.pitalicaVideo = B.Obj("PitalicaVideo");
        B.Zatamni("PitalicaVideo/Canvas/Zatamni", -2);
        // Builder gives names starting with Watch a RectTransform, as UI objects have.
        B.Obj("PitalicaVideo/Canvas/Zatamni/Image/Watch");
        B.Add<Text>("PitalicaVideo/Canvas/Zatamni/Image/WatchText");
        // The object is switched off only after its children are made.
        glavna.pitalicaVideo.SetActive(false);
        glavna.moreGames = MoreGames(flurry.gameObject);
    }

    /// <summary>The side buttons that settings slides out: music and sound, each with its on and off icon, and about.</summary>
    static void SideButtons(string desno)
    {
        // Each side button gets an Animator. Music and Sound also get on and off icons as grid
        // buttons; About gets none.
        foreach (string name in new[] { "Music", "Sound", "About" })
        {
            string path = desno + "/btn" + name;
            B.Btn(path);
            // For Music, "trigger" leads to btnMusic_levo and "triggerDesno" to btnMusic_desno.
            B.Animator(path, "trigger", "btn" + name + "_levo", "triggerDesno", "btn" + name + "_desno");
            if (name == "About") continue;
            B.Btn(path + "/btn" + name + "ON");
            B.Btn(path + "/btn" + name + "OFF");
        }
    }

    static GameObject Dialog(string path)
    {
        // The dialog gets its 100 × 100 darkened layer at z −2 and is then switched off. Callers
        // add further children afterwards by path.
        GameObject dialog = B.Obj(path);
        B.Zatamni(path + "/Zatamni", -2);
        dialog.SetActive(false);
        return dialog;
    }

    /// <summary>The more-games dialog of both menus, with its fixed test banners and the prefab of a server's banner.</summary>
    static GameObject MoreGames(GameObject buttonCom)
    {
        GameObject root = Dialog("MoreGames");
        // The container's 2D collider is present but disabled.
        B.Add<BoxCollider2D>("MoreGames/MG_Container").enabled = false;
        // Three fixed banners down the left at y 1, −2 and −5 (4 − 3i), each with a 2 × 2 box.
        for (int i = 1; i <= 3; i++)
            B.Btn("MoreGames/MG_Container/test" + i, new Vector3(-2.5f, 4 - 3 * i, 0), new Vector3(2, 2, 0.2f));
        // Back and close sit at the top, y 6.5, at z −3 in front of the darkened layer.
        B.Btn("MoreGames/DugmeBack", new Vector3(-3, 6.5f, -3), new Vector3(0.8f, 0.8f, 0.2f));
        B.Btn("MoreGames/btnCloseMoreGames", new Vector3(0, 6.5f, -3), new Vector3(0.8f, 0.8f, 0.2f));

        GameObject banner = B.Obj("Prefabs/Banner");
        // Switching off the prefab's parent keeps the template banner hidden and out of
        // GameObject.Find. PodesiMoreGamesWWW is handed the banner itself.
        B.Obj("Prefabs").SetActive(false);
        // The template carries a default-size BoxCollider, IgraPodaci and a slika child for its
        // picture.
        banner.AddComponent<BoxCollider>();
        banner.AddComponent<IgraPodaci>();
        B.Add<SpriteRenderer>("Prefabs/Banner/slika");

        // The script sits on the dialog root, which is also passed in as MeniMoreGames.
        var podesi = root.AddComponent<PodesiMoreGamesWWW>();
        podesi.bannerPrefab = banner;
        podesi.MeniMoreGames = root;
        podesi.ButtonCom = buttonCom;
        podesi.info = B.Add<TextMesh>("MoreGames/info");

        // The handle starts at y 6, its MaxPosY. With MinPosY −6 it has 12 units of travel.
        var slider = B.Btn("MoreGames/1", new Vector3(3.2f, 6, -3), new Vector3(0.6f, 1, 0.2f)).AddComponent<MGSlider>();
        slider.MeniMoreGames = root;
        slider.MaxPosY = 6;
        slider.MinPosY = -6;
        return root;
    }

    static void ScenaPlay()
    {
        // As in the other scenes, Begin runs first. The camera is kept for ButtonManager.
        B.Begin();
        var camera = B.Camera(14);
        var flurry = B.Add<DugmiciKomunikacija>("DugmiciKomunikacija");
        var komunikacija = B.Add<Komunikacija>("Komunikacija");
        var voice = B.Add<Voice>("Voice");
        voice.klik = B.Audio("Voice/Klik", "klik", 0.2f);
        voice.klikShuffle = B.Audio("Voice/KlikShuffle", "klikShuffle", 0.3f);
        voice.kamera = B.Audio("Voice/Kamera", "kamera", 0.5f);
        var music = B.Audio("BackMusic", "backMusic", 60);

        var pozadina = B.Add<PromeniPozadinu>("Pozadina");
        pozadina.pozadina = B.Add<SpriteRenderer>("Pozadina");
        // Every sprite under the Pozadine resource folder becomes a background choice.
        pozadina.pozadine = Resources.LoadAll<Sprite>("Pozadine");
        pozadina.efekat = B.Particles("Pozadina/Efekat", 1);

        // The category list, the element buttons and their locks.
        B.Add<Scrollbar>("Canvas/Panel/Scroll View/Scrollbar");
        // Category buttons 9, 11 and 13 stay hidden, matching the "-----" folders at indexes 8, 10
        // and 12.
        for (int i = 1; i <= 15; i++)
            B.Add<Image>("Canvas/Panel/Scroll View/CategoryHolder/Button" + i).gameObject.SetActive(i != 9 && i != 11 && i != 13);
        const string elementi = "Canvas/Panel/ScrollViewElementi/Elementi";
        Image[] dugmici = new Image[6];
        for (int i = 0; i < 6; i++)
        {
            // Six element buttons, each with an inner image, and six locks, all shared by the four
            // characters.
            dugmici[i] = B.Add<Image>(elementi + "/Button" + i);
            B.Add<Image>(elementi + "/Button" + i + "/Image" + i);
            B.Add<Image>("Canvas/Panel/ScrollViewElementi/Katanci/Katanac" + i);
        }
        // The elements and their locks start hidden.
        B.Obj(elementi).SetActive(false);
        B.Obj("Canvas/Panel/ScrollViewElementi/Katanci").SetActive(false);
        // These same two 1 × 1 sprites go to every MenjajTeksturu and to ButtonManager as the
        // active and normal looks.
        Sprite active = Sprite.Create(new Texture2D(1, 1) { name = "active" }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        Sprite normal = Sprite.Create(new Texture2D(1, 1) { name = "normal" }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

        // The four characters, each dressed by its own MenjajTeksturu; only the chosen one is switched on.
        var glavna = B.Add<Glavna>("GlavnaSkripta");
        GameObject[] likovi = new GameObject[4];
        MenjajTeksturu[] teksture = new MenjajTeksturu[4];
        for (int c = 0; c < 4; c++)
        {
            // For c = 0 this gives Scena1 holding Scena1/Character1.
            string scena = "Scena" + (c + 1), lik = scena + "/Character" + (c + 1);
            // The scene root starts off. Its character is still made as a button at x −6 + 4c, so
            // at −6, −2, 2 and 6, all at y −13.
            likovi[c] = B.Obj(scena, false);
            B.Btn(lik, new Vector3(-6 + 4 * c, -13, 0), new Vector3(1.5f, 0.8f, 0.2f));
            B.Add<SpriteRenderer>(lik);
            // The character's story clip is on the character object itself, and Voice reads it
            // back below.
            B.Audio(lik, "prica" + (c + 1), 2);
            // MenjajTeksturu sits on the scene root, not on the character.
            var tekstura = teksture[c] = likovi[c].AddComponent<MenjajTeksturu>();
            tekstura.delovi = new SpriteRenderer[folders.Length];
            // delovi keeps the folders' indexes, so the "-----" slots and Kosa (index 9) stay
            // null. The hair gets its own renderer, Animation and KosaAnimSkripta instead.
            for (int k = 0; k < folders.Length; k++)
                if (folders[k] != "-----" && folders[k] != "Kosa") tekstura.delovi[k] = B.Add<SpriteRenderer>(lik + "/" + folders[k]);
            B.Add<SpriteRenderer>(lik + "/Kosa");
            B.Add<Animation>(lik + "/Kosa").AddClip(null, "Kosa");
            tekstura.kosa = B.Add<KosaAnimSkripta>(lik + "/Kosa");
            tekstura.dugmici = dugmici;
            tekstura.imgActive = active;
            tekstura.imgNormal = normal;
        }
        glavna.Scena1 = likovi[0];
        glavna.Scena2 = likovi[1];
        glavna.Scena3 = likovi[2];
        glavna.Scena4 = likovi[3];
        // GetComponent finds the AudioSource that B.Audio added to each character.
        voice.dinah = B.Obj("Scena1/Character1").GetComponent<AudioSource>();
        voice.aria = B.Obj("Scena2/Character2").GetComponent<AudioSource>();
        voice.philip = B.Obj("Scena3/Character3").GetComponent<AudioSource>();
        voice.character4 = B.Obj("Scena4/Character4").GetComponent<AudioSource>();

        // The buttons; the whole group moves away while the photo menu or the final screen is open.
        GameObject dugmiciSvi = B.Obj("MainScena/Buttons");
        // Btn sets world positions, so the buttons below land on their grid places despite this
        // offset. Moving the group later carries them with it.
        dugmiciSvi.transform.localPosition = new Vector3(0, -25, -3);
        // Trigger otvori leads to state otvorena, and zatvori to zatvorena.
        B.Animator("MainScena/Loading", "otvori", "otvorena", "zatvori", "zatvorena");
        B.Obj("MainScena/ZatamniGlavni", false);
        const string desno = "MainScena/Buttons/DugmiciDesno";
        SideButtons(desno);
        GameObject musicON = B.Obj(desno + "/btnMusic/btnMusicON"), musicOFF = B.Obj(desno + "/btnMusic/btnMusicOFF");
        GameObject soundON = B.Obj(desno + "/btnSound/btnSoundON"), soundOFF = B.Obj(desno + "/btnSound/btnSoundOFF");
        // The off icons start hidden, so music and sound begin shown as on.
        musicOFF.SetActive(false);
        soundOFF.SetActive(false);
        // PoravnajLevoGore pins this button to the top left. Builder keeps the grid rows near the
        // corners free, so a pinned button covers no other.
        B.Btn("MainScena/Buttons/btnSettings").AddComponent<PoravnajLevoGore>();
        B.Btn("MainScena/Buttons/btnDesno/btnMenu");
        // Trigger show leads to shown, and hide to hidden.
        B.Animator("MainScena/Buttons/btnDesno/ostliHolder", "show", "shown", "hide", "hidden");
        foreach (string name in new[] { "btnPozadina", "btnSave", "btnKamera", "btnPoz1", "btnPoz2", "btnPoz3", "btnPoz4", "btnPoz5", "btnPoz6" })
            B.Btn("MainScena/Buttons/btnDesno/ostliHolder/" + name);
        // ButtonManager receives the Dole row as its allButtons.
        GameObject allButtons = B.Obj("MainScena/Buttons/Dole");
        foreach (string name in new[] { "btnHome", "btnRate", "btnShareGame" })
            B.Btn("MainScena/Buttons/Dole/" + name);
        B.Btn("MainScena/Buttons/Dole/btnShuffle").AddComponent<PoravnajLevoDole>();
        GameObject finish = B.Btn("MainScena/Buttons/Dole/btnFinish");
        finish.AddComponent<PoravnajDesnoDole>();
        // ForsirajIspred_2 below is given this object.
        finish.AddComponent<SpriteRenderer>();
        GameObject moreGamesDugme = B.Btn("MainScena/Buttons/Dole/btnMoreGames");
        B.Particles("MainScena/Buttons/Dole/btnMoreGames", 5);
        B.Add<Animation>("MainScena/Buttons/Dole/btnMoreGames/holder").AddClip(null, "MoreGamesAnim");

        // Dialogs and the photo menu.
        GameObject about = Dialog("AboutDialog");
        B.Btn("AboutDialog/btnCloseAbout", -3);
        GameObject shop = Dialog("ShopDialog");
        B.Btn("ShopDialog/btnCloseShopDialogSP", -3);
        // Built like Dialog but by hand: three buttons at z −3 and an animator, then switched off.
        GameObject menuChoose = B.Obj("MenuChoose");
        B.Zatamni("MenuChoose/Zatamni", -2);
        foreach (string name in new[] { "btnTakePhoto", "btnLoadPhoto", "btnCloseMenuChoose" })
            B.Btn("MenuChoose/" + name, -3);
        // Same trigger and state pairs as MainScena/Loading.
        B.Animator("MenuChoose/LoadingMain", "otvori", "otvorena", "zatvori", "zatvorena");
        menuChoose.SetActive(false);
        GameObject menuSlikanje = Dialog("MenuSlikanje");
        // Slikanje and UcitavanjeGame start off inside MenuSlikanje.
        GameObject slikanje = B.Obj("MenuSlikanje/Slikanje", false);
        GameObject ucitajSliku = B.Obj("MenuSlikanje/UcitavanjeGame", false);
        ucitajSliku.AddComponent<SpriteRenderer>();
        ucitajSliku.AddComponent<UcitajSliku>();
        // Komunikacija reaches UcitajSliku through this object.
        komunikacija.UcitavanjeGame = ucitajSliku;
        // Begin has cleared the paths, so this builds a fresh more-games dialog for this scene.
        GameObject moreGames = MoreGames(flurry.gameObject);

        // The final screen: its first child is the picture's plane.
        GameObject zadnji = B.Obj("ZadnjiEkran");
        // Made before any other child of ZadnjiEkran so that it stays the first one.
        GameObject dialog = B.Obj("ZadnjiEkran/Dialog", false);
        dialog.AddComponent<MeshRenderer>();
        GameObject ram = B.Obj("ZadnjiEkran/Ram", false);
        // The layer here is at z −1, and the holder's buttons at −1.5 stay in front of it.
        GameObject zatamni = B.Zatamni("ZadnjiEkran/Zatamni", -1);
        zatamni.SetActive(false);
        GameObject btnHolder = B.Obj("ZadnjiEkran/BtnHolder");
        foreach (string name in new[] { "btnShareFBZE", "btnWallpaper", "btnSaveToGallery", "btnRestartZE", "btnHomeZE", "MoreGamesZE", "btnRateZE", "btnShareZE" })
            B.Btn("ZadnjiEkran/BtnHolder/" + name, -1.5f);
        // The eight buttons are made first, then hidden with their holder.
        btnHolder.SetActive(false);
        GameObject loading = B.Obj("ZadnjiEkran/Loading");
        B.Add<SpriteRenderer>("ZadnjiEkran/Loading/Image");
        B.Add<TextMesh>("ZadnjiEkran/Loading/Text").text = "Loading...";
        B.Add<MeshRenderer>("ZadnjiEkran/Loading/Text");
        // Like LoadingScript, LoadingPhoto is given the text's object.
        B.Add<LoadingPhoto>("ZadnjiEkran/Loading/Text").textLoading = B.Obj("ZadnjiEkran/Loading/Text");
        loading.SetActive(false);
        B.Particles("ZadnjiEkran/MoreGamesDugme", 5);
        B.Add<Animation>("ZadnjiEkran/MoreGamesDugme/holder").AddClip(null, "MoreGamesAnim");
        // ZadnjiEkran is wired to the play scene's characters, button groups, dialogs, loading
        // screen and more-games dialog.
        var ekran = zadnji.AddComponent<ZadnjiEkran>();
        ekran.buttonKomunikacija = flurry.gameObject;
        ekran.characters = likovi;
        ekran.Glavna = B.Obj("MainScena");
        ekran.Komunikacija = komunikacija.gameObject;
        ekran.Dugmici = dugmiciSvi;
        ekran.BtnHolder = btnHolder;
        ekran.sounds = voice;
        ekran.Zatamni = zatamni;
        ekran.zatamniGlavni = B.Obj("MainScena/ZatamniGlavni");
        ekran.ram = ram;
        ekran.buttonsCategories = B.Obj("Canvas/Panel");
        ekran.menuSlike = menuSlikanje;
        ekran.loading = loading;
        ekran.loadingImage = B.Obj("ZadnjiEkran/Loading/Image");
        ekran.moreGames = moreGames;
        ekran.dialog = dialog;
        ekran.moreGamesDugmeZadnji = B.Obj("ZadnjiEkran/MoreGamesDugme");
        // Resources.Load returns null when there is no Watermark texture.
        ekran.watermark = Resources.Load<Texture2D>("Watermark");
        // The screen is switched off only after all its children and fields are set.
        zadnji.SetActive(false);

        // Particle effects and the sorting layers.
        var efekti = B.Add<Efekti>("Efekti");
        // The stars loop; the other effects here are made with looping off.
        ParticleSystem zvezde = B.Particles("Efekti/Zvezde", 1, true);
        B.Add<CFX3_AutoStopLoopedEffect>("Efekti/Zvezde");
        B.Add<CFX3_Demo_Translate>("Efekti/Zvezde").axis = Vector3.up;
        ParticleSystem sjaj = B.Particles("Efekti/Sjaj", 1);
        B.Particles("Efekti/Sjaj/Mali", 1);
        B.Add<CFX_ShurikenThreadFix>("Efekti/Sjaj");
        B.Particles("Efekti/Drzac/Iskre", 1).Play();
        B.Add<CFX_AutoDestructShuriken>("Efekti/Drzac/Iskre");
        B.Add<CFX_AutodestructWhenNoChildren>("Efekti/Drzac");
        B.Add<CFX_Demo_RotateCamera>("Efekti/Orbita").rotationCenter = B.Obj("Efekti/Centar").transform;
        B.Obj("Efekti/Orbita").transform.position = new Vector3(0, 0, 4);
        zvezde.Play();
        // Efekti lists only the stars and Sjaj; the sparks and Orbita are not in it.
        efekti.efekti = new[] { zvezde, sjaj };
        // Three sorting scripts sit on Efekti: ForsirajIspred gets the loading text,
        // ForsirajIspred_2 the finish button, and ispredText the background with layer "pozadina"
        // and order −1.
        B.Add<ForsirajIspred>("Efekti").obj = B.Obj("ZadnjiEkran/Loading/Text");
        B.Add<ForsirajIspred_2>("Efekti").obj = finish;
        var ispred = B.Add<ispredText>("Efekti");
        ispred.gameObject = pozadina.gameObject;
        ispred.sortingLayerName = "pozadina";
        ispred.sortingOrder = -1;

        // ShopItemsScript reaches the rest of the scene through ButtonManager.
        var shopItems = B.Add<ShopItemsScript>("ShopItemsScript");
        var manager = B.Add<ButtonManager>("Skripta");
        shopItems.buttonManager = manager;
        manager.komunikacija = komunikacija.gameObject;
        manager.buttonKomunikacija = flurry.gameObject;
        manager.mainCamera = camera.gameObject;
        manager.menjajPozadinu = pozadina;
        // A particle object of its own, separate from the background's Efekat child.
        manager.efekti = B.Particles("Efekat", 1);
        manager.voice = voice;
        manager.loading = loading;
        manager.ZadnjiEkran = zadnji;
        manager.menuSlikanje = menuSlikanje;
        manager.MenuChoose = menuChoose;
        manager.slikanje = slikanje;
        manager.ucitajSliku = ucitajSliku;
        manager.aboutDialog = about;
        manager.dugmiciSvi = dugmiciSvi;
        manager.moreGamesDugme2 = moreGamesDugme;
        manager.moreGamesDialog = moreGames;
        manager.allButtons = allButtons;
        manager.elementiSvi = B.Obj("Canvas/Panel/ScrollViewElementi");
        manager.dialogZadnji = dialog;
        // The characters' four MenjajTeksturu, in the order Scena1 to Scena4.
        manager.dressUpTeksture = teksture;
        manager.shopDialog = shop;
        manager.buttonsCategories = B.Obj("Canvas/Panel");
        manager.imgActive = active;
        manager.imgNormal = normal;
        manager.musicON = musicON;
        manager.musicOFF = musicOFF;
        manager.soundON = soundON;
        manager.soundOFF = soundOFF;
        manager.backMusic = music.gameObject;
        // The element buttons, their locks and the category buttons are passed in as transforms.
        manager.elementi = B.Obj(elementi).transform;
        manager.katanac = B.Obj("Canvas/Panel/ScrollViewElementi/Katanci").transform;
        manager.categoryHolder = B.Obj("Canvas/Panel/Scroll View/CategoryHolder").transform;
        // The element list's scrollbar is made here, as the scene's last object.
        manager.scrollbarElem = B.Add<Scrollbar>("Canvas/Panel/ScrollViewElementi/Scrollbar");
    }
}
