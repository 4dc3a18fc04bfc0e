/*
 * Runs the dress-up play scene. Start shows the character picked by the static redBrojLika, places
 * it, and starts an intro scroll of the category slider. Update then treats Escape as "back",
 * closing the open panel with the highest priority or going to the loading scene, and turns
 * mouse-up raycast hits on 3D colliders into ButtonClickEvent calls by object name. UI callbacks
 * (onBtnCategoryClick, onBtnElemClick, ClickChangeBackground) share komadOdece, isDressUpButtons,
 * btnPoz and dressUpBtnStatus to decide whether element taps change clothing or background, and a
 * string-started HideElements coroutine closes the element strip after five seconds. Most actions
 * also send a "ButtonClick" message with a "Scene***name" string to buttonKomunikacija, and the
 * music and sound toggles are stored in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour {

    /// <summary>
    /// Receives the "FaceLike" and "Share" messages sent by btnFacebook and btnShareGame.
    /// </summary>
    public GameObject komunikacija;
    /// <summary>
    /// Target of every "ButtonClick" SendMessage in this class; the argument is always a scene tag
    /// and a button name joined by "***".
    /// </summary>
    public GameObject buttonKomunikacija;
    public GameObject mainCamera;
    public PromeniPozadinu menjajPozadinu;
    public ParticleSystem efekti;
    public Voice voice;
    public GameObject loading;
    public GameObject ZadnjiEkran;
    public GameObject menuSlikanje;
    public GameObject MenuChoose;
    public GameObject slikanje;
    public GameObject ucitajSliku;    
    public GameObject aboutDialog;
    public GameObject dugmiciSvi;
    public GameObject moreGamesDugme2;
    public GameObject moreGamesDialog;
    public GameObject allButtons;
    public GameObject elementiSvi;
    public GameObject dialogZadnji;
    /// <summary>
    /// Index 0 to 3 of the active character. It chooses which of the four scenes Start activates,
    /// which dressUpTeksture entry is used, and which position table PlayEfects reads. It is
    /// static, so its value is shared by every instance and is read here but not assigned apart
    /// from its initializer.
    /// </summary>
    public static int redBrojLika = 0;
    //niz koji sadrzi teksture za sve likove

    public MenjajTeksturu[] dressUpTeksture;
    public GameObject shopDialog;
    int makeUpDeo = 0;
    int zvuk = 0;
    /// <summary>
    /// 1 while the right-hand "ostliHolder" group is shown. DugmiciDesnoAnimacija toggles it,
    /// DugmiciDesnoReset and Start set it back to 0, and the btnPozadina case only acts while it is
    /// 1.
    /// </summary>
    public static int buttonsDole = 0;
    /// <summary>
    /// Flips between 0 and 1 each time DugmiciSettingsAnimacija fires "dole" or "gore".
    /// </summary>
    public static int settingsDole = 0;
    /// <summary>
    /// Index of the open clothing category. onBtnCategoryClick sets it. GetIconPath uses it to
    /// index its 14 folder names, and DressUpCharacter, PlayEfects and NastaviKlik pass it on.
    /// </summary>
    public static int komadOdece = 0;
    private int brElem = 0;
    /// <summary>
    /// Filled in OnEnable with the number of element buttons under elementi.
    /// </summary>
    public static int sNumOfElements = 0;
    /// <summary>
    /// One flag per category button. true means the next click on that category opens the element
    /// strip, and false means the next click closes it. At most one entry is false at a time: the
    /// open category.
    /// </summary>
    private bool[] dressUpBtnStatus;
    GameObject vilaPlay;
    ShopItemsScript itemsScript;
    GameObject tmpObj;
    float height;
    /// <summary>
    /// Name of the object hit by the last mouse-up raycast. Many ButtonClickEvent cases pass it to
    /// GameObject.Find to get the button to animate, so Update must set it before dispatching.
    /// </summary>
    string rez = string.Empty;

    #region ANIMATION
    public GameObject buttonsCategories;
    /// <summary>
    /// Progress of the intro slider lerp. It grows past 0 and Mathf.Lerp clamps it at 1.
    /// </summary>
    float time = 0;
    /// <summary>
    /// true from the end of Start until Update has slid the category scrollbar to 0.
    /// </summary>
    bool startingSlider = false;
    #endregion
    #region SPRITE
    public Sprite imgActive;
    public Sprite imgNormal;
    #endregion
    /// <summary>
    /// Flips between 0 and 1 on each DugmiciLevoAnimacija call, choosing "trigger" or
    /// "triggerDesno".
    /// </summary>
    int isButtonsDown = 0; //za dugmice levo
    /// <summary>
    /// 0 means element taps dress the character. Any other value (ClickChangeBackground sets 2)
    /// means taps set the background instead.
    /// </summary>
    int isDressUpButtons = 0; //za izmedju elemenata promene pozadine i odece

    /// <summary>
    /// true means the next ClickChangeBackground opens the background strip. A category click and
    /// HideElements set it back to true.
    /// </summary>
    bool btnPoz = true;
    /// <summary>
    /// Not a live setting: MusicControl recomputes it from PlayerPrefs on every call. SoundControl
    /// does the same for sound.
    /// </summary>
    bool music = true;
    bool sound = true;

    public GameObject musicON;
    public GameObject musicOFF;
    public GameObject soundON;
    public GameObject soundOFF;
    public GameObject backMusic;
    #region PARENT_OBJECTS
    public Transform elementi; //objekat u kom su nam svi elementi
    public Transform katanac; //objekat u kom su svi 'katanci'
    public Transform categoryHolder; //objekat u kom su sva dugmad kategorija
    #endregion

    /// <summary>
    /// Index of the last element button tapped in onBtnElemClick.
    /// </summary>
    public int kliknutiElement = 0;
    /// <summary>
    /// Becomes true once HideElements has been stopped by an element tap or StopAnimHideElements.
    /// This lets StopAnimHideElements act only once per opening of the strip.
    /// </summary>
    bool stopiranaSlideAnimacija = false;

    public Scrollbar scrollbarElem;

    /// <summary>
    /// Local position Start gives the active character.
    /// </summary>
    public static Vector3 dressUpPos = new Vector3(0f, 1f, 0f);
    /// <summary>
    /// Tokens separated by '*' and searched with a plain substring test in
    /// DaLiJeNaSpisakuZakljucanih. A query without its delimiters can also match inside a longer
    /// token.
    /// </summary>
    public static string lockedItems = "*L0K0E02*L0K0E10*L0K1E02*L0K1E05*L0K2E03*L0K2E09*L0K3E01*L0K3E12*L0K4E03*L0K4E10*L0K5E04*L0K5E11*L0K6E01*L0K6E05*L0K7E02*L0K7E07*L0K8E01*L0K8E05*L0K9E02*L0K9E05*L0K11E03*L0K11E05*L0K13E02*L0K13E14**L1K0E02*L1K0E10*L1K1E02*L1K1E05*L1K2E03*L1K2E09*L1K3E01*L1K3E12*L1K4E03*L1K4E10*L1K5E04*L1K5E11*L1K6E01*L1K6E05*L1K7E02*L1K7E07*L1K8E01*L1K8E05*L1K9E01*L1K9E05*L1K11E03*L1K11E05*L1K13E02*L1K13E14**L2K0E02*L2K0E10*L2K1E02*L2K1E05*L2K2E03*L2K2E09*L2K3E01*L2K3E12*L2K4E03*L2K4E10*L2K5E04*L2K5E11*L2K6E01*L2K6E05*L2K7E02*L2K7E07*L2K8E01*L2K8E05*L2K9E01*L2K9E05*L2K11E03*L2K11E05*L2K13E02*L2K13E14**L3K0E02*L3K0E10*L3K1E02*L3K1E05*L3K2E03*L3K2E09*L3K3E01*L3K3E12*L3K4E03*L3K4E10*L3K5E04*L3K5E11*L3K6E01*L3K6E05*L3K7E02*L3K7E07*L3K8E01*L3K8E05*L3K9E01*L3K9E05*L3K11E03*L3K11E05*L3K13E02*L3K13E14*";

    /// <summary>
    /// The first more-games pulse fires after 2 seconds; Update then resets this to 10 seconds.
    /// </summary>
    float timer = 2.0f;
    static Dictionary<string, int> bg;

    /// <summary>
    /// Unity calls OnEnable before Start, so itemsScript is cached before any click handler runs. A
    /// GameObject named "ShopItemsScript" must exist and be active, or Find returns null and
    /// GetComponent throws.
    /// </summary>
    void OnEnable() {
        sNumOfElements = elementi.childCount;
        itemsScript = GameObject.Find("ShopItemsScript").GetComponent<ShopItemsScript>();
    }

    /// <summary>
    /// Reads the four character scenes from the "GlavnaSkripta" object, activates the one matching
    /// redBrojLika, and prepares the intro slider animation that Update then plays.
    /// </summary>
    void Start() {
        Glavna glavna = GameObject.Find("GlavnaSkripta").GetComponent<Glavna>();

        //kreirano da bude onoliko koliko ima elemenata, zbog animacija
        dressUpBtnStatus = new bool[categoryHolder.childCount];

        for (int i = 0; i < categoryHolder.childCount; i++) {
            dressUpBtnStatus[i] = true;
        }

        GameObject[] likovi = new GameObject[4];
        likovi[0] = glavna.GetScena1();
        likovi[1] = glavna.GetScena2();
        likovi[2] = glavna.GetScena3();
        likovi[3] = glavna.GetScena4();

        #region ANIMATION
        string pathSlider = "Canvas/Panel/Scroll View/Scrollbar";
        GameObject categorySlider = GameObject.Find(pathSlider);
        Scrollbar slider = categorySlider.GetComponent<Scrollbar>();
        // Start the scrollbar at 1. Update then lerps it down to 0 while startingSlider is set.
        slider.value = 1;
        buttonsDole = 0;
        #endregion

        // Only the character whose index equals redBrojLika is assigned and activated. redBrojLika
        // must be 0 to 3, or vilaPlay is still null when used below.
        for (int i = 0; i < 4; i++) {
            if (i == redBrojLika) {
                vilaPlay = likovi[i];
                vilaPlay.SetActive(true);
            }
        }

        vilaPlay.transform.localPosition = dressUpPos;
        menjajPozadinu.Promeni(false);
        startingSlider = true;
    }

    void Update() {
        // Counts down to the next more-games button pulse.
        timer -= Time.deltaTime;

        // AktivirajMoreGameDugme2 runs for 5 seconds, and the reset to 10 seconds keeps the runs
        // from overlapping.
        if (timer < 0) {
            StartCoroutine(AktivirajMoreGameDugme2());
            timer = 10.0f;
        }

        //animacija na pocetku
        if (startingSlider) {
            Scrollbar slider;
            // The scrollbar is looked up again every frame while the intro animation runs. If it
            // is missing, the animation is abandoned after one error log.
            string pathSlider = "Canvas/Panel/Scroll View/Scrollbar";
            GameObject categorySlider = GameObject.Find(pathSlider);

            if (categorySlider) {
                slider = categorySlider.GetComponent<Scrollbar>();
                slider.value = Mathf.Lerp(1, 0, time);

                if (time < 1) {
                    time += Time.deltaTime / 1.2f;
                }

                if (slider.value == 0) {
                    startingSlider = false;
                }
            } else {
                Debug.LogError("Slider not found.");
                startingSlider = false;
            }
        }

        // Escape is checked in priority order. An open photo menu or final screen swallows the
        // key. Otherwise the first open panel among MenuChoose, shop, more games and about is
        // closed. With none open, the scene returns to the main flow unless an ad is playing.
        if (Input.GetKeyDown(KeyCode.Escape)) {

            if (menuSlikanje.activeSelf) {
                return;
            }

            if (ZadnjiEkran.activeSelf) {
                return;
            }

            if (MenuChoose.activeSelf) {
                // Undoes the (0, 40, 0) shift that the btnKamera case applies when MenuChoose
                // opens.
                dugmiciSvi.transform.localPosition = new Vector3(0, -25, -3);
                buttonsCategories.SetActive(true);

                MenuChoose.SetActive(false);
            } else if (shopDialog.activeSelf) {
                // Moves the camera back to x = 0 and keeps its y and z.
                Camera.main.transform.localPosition = new Vector3(0, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
                
                shopDialog.SetActive(false);
            } else if (moreGamesDialog.activeSelf) {
                Camera.main.transform.localPosition = new Vector3(0, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
                // Restores the 14 orthographic size, the same value the btnCloseMoreGames case
                // uses.
                Camera.main.orthographicSize = 14f;
                allButtons.SetActive(true);
                dugmiciSvi.SetActive(true);
                elementiSvi.SetActive(true);
                Adtools_3.canShowBanner = true;
                Adtools_3.ShowBanner();
                moreGamesDialog.SetActive(false);
                buttonsCategories.SetActive(true);
                // Colliders are re-enabled 0.3 seconds later by ButtonsColliderState, which undoes
                // the disabling done when the dialog opened.
                StartCoroutine(ButtonsColliderState(true));
            } else if (aboutDialog.activeSelf) {
                StartCoroutine(ButtonsColliderState(true));
                Adtools_3.canShowBanner = true;
                Adtools_3.ShowBanner();
                aboutDialog.SetActive(false);
            } else {
                // While AD_tools2.reklamaUToku is set, Escape on the main view does nothing.
                if (!AD_tools2.reklamaUToku) {
                    StartCoroutine(PovratakNaGlavnu());
                }
            }
        }

        // On mouse-up, two raycasts must agree on a non-empty name other than "Zatamni". Then
        // every collider along the ray with that name triggers ButtonClickEvent. Two colliders
        // sharing the name run the handler twice.
        if (Input.GetMouseButtonUp(0)) {
            rez = RaycastFunct(Input.mousePosition);

            string name = RaycastFunct(Input.mousePosition);

            if (rez != string.Empty && rez != "Zatamni" && rez == name) {

                // RaycastAll here uses the unshifted screen point and no distance limit, unlike
                // RaycastFunct's 30-unit ray.
                Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit[] raycastHit = Physics.RaycastAll(raycast);

                if (raycastHit != null) {

                    foreach (RaycastHit rhit in raycastHit) {
                        if (rhit.collider.gameObject.name == name && !AD_tools2.reklamaUToku)
                            ButtonClickEvent(rhit.collider.gameObject.name, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Static accessor for the current category index.
    /// </summary>
    public static int GetKomadOdece() {
        return komadOdece;
    }

    /// <summary>
    /// Logs the query and reports whether it occurs anywhere in lockedItems. An empty string always
    /// returns true.
    /// </summary>
    bool DaLiJeNaSpisakuZakljucanih(string zakljucan) {


        Debug.Log("-----> Zakljucan item: " + zakljucan);

        return lockedItems.Contains(zakljucan);

    }

    /// <summary>
    /// Asks the shop script to buy the item for the current character and category.
    /// </summary>
    public void NastaviKlik() {
        itemsScript.Kupi(redBrojLika, komadOdece);
    }

    /// <summary>
    /// After 0.3 seconds, enables or disables every active BoxCollider under the right-hand button
    /// group. Because the delay is fixed, two calls made close together take effect in the order
    /// they were started. The local allButtons here is a different object from the allButtons
    /// field.
    /// </summary>
    IEnumerator ButtonsColliderState(bool active) {
        yield return new WaitForSeconds(.3f);

        string buttonsRight = "MainScena/Buttons/DugmiciDesno";
        GameObject allButtons = GameObject.Find(buttonsRight);

        BoxCollider[] buttons = allButtons.GetComponentsInChildren<BoxCollider>();

        foreach (var button in buttons) {
            button.enabled = active;
        }
    }

    /// <summary>
    /// Shows the banner again only for an object named "AboutDialog". It always sends the shop
    /// cancel message, plays the click sound, queues collider re-enabling, and hides obj.
    /// </summary>
    public void CloseDialogEvent(GameObject obj) {

        if (obj.name.Equals("AboutDialog")) {
            Adtools_3.canShowBanner = true;
            Adtools_3.ShowBanner();
        }

        buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranjeShop***Cancel");
        voice.PlaySoundKlik();
        StartCoroutine(ButtonsColliderState(true));
        obj.SetActive(false);
    }

    /// <summary>
    /// If OpenURL throws, the error is logged and no "ButtonClick" message is sent.
    /// </summary>
    public void btnSite() {
        try {
            Application.OpenURL(GlavnaBiranje.linkSite);
        } catch {
            Debug.LogError("Greska prilikom otvaranja sajta");
            return;
        }

        buttonKomunikacija.SendMessage("ButtonClick", "about***linkSite");
    }

    public void btnFacebook() {
        komunikacija.SendMessage("FaceLike", GlavnaBiranje.linkFB);
        buttonKomunikacija.SendMessage("ButtonClick", "about***linkFacebook");
    }

    /// <summary>
    /// Calls the ad tools' more-games action, then reports the click.
    /// </summary>
    public void btnGooglePlay() {
        Adtools_3.moreGames();
        buttonKomunikacija.SendMessage("ButtonClick", "about***linkGooglePlay");
    }

    public void btnPrivacyPolicy() {
        Debug.Log("Privacy Policy PLAY!");
        Application.OpenURL(GlavnaBiranje.linkPP);
        buttonKomunikacija.SendMessage("ButtonClick", "about***linkPrivacyPolicy");
    }

    /// <summary>
    /// Same pattern as btnSite: the click message is sent only if OpenURL did not throw.
    /// </summary>
    public void btnRateUs() {
        try {
            Application.OpenURL(GlavnaBiranje.linkRateUs);
        } catch {
            Debug.LogError("Greska rate us");
            return;
        }
        buttonKomunikacija.SendMessage("ButtonClick", "ScenaPlay***btnRateUs");
    }

    /// <summary>
    /// Each call flips the stored "zvuk" value, with a missing key read as 0. Stored 0 shows the ON
    /// icon, activates backMusic and stores 1. Stored 1 shows OFF, deactivates backMusic and stores
    /// 0. The state shown is therefore taken from the value before the call.
    /// </summary>
    public void MusicControl() {
        int controlZvuk;
        int zvukTmp;
        if (PlayerPrefs.HasKey("zvuk"))
            zvukTmp = PlayerPrefs.GetInt("zvuk");
        else
            zvukTmp = 0;

        if (zvukTmp == 0)
            music = true;
        else
            music = false;

        Debug.Log("#zvukTmp" + zvukTmp);
        if (music) {
            musicON.SetActive(true);
            musicOFF.SetActive(false);
            backMusic.SetActive(true);
            // Enables the AudioSource explicitly as well as activating its object. The off branch
            // only deactivates the object.
            backMusic.GetComponent<AudioSource>().enabled = true;
            controlZvuk = 1;
        } else {
            musicOFF.SetActive(true);
            musicON.SetActive(false);
            backMusic.SetActive(false);
            controlZvuk = 0;
        }

        PlayerPrefs.SetInt("zvuk", controlZvuk);
    }

    /// <summary>
    /// Works like MusicControl on the "sound" key. A missing or 0 value shows the ON icons and
    /// stores 1, and 1 shows OFF and stores 0. Only the icons change here; no AudioSource is
    /// touched.
    /// </summary>
    public void SoundControl() {
        int control;
        int soundTmp;
        if (PlayerPrefs.HasKey("sound"))
            soundTmp = PlayerPrefs.GetInt("sound");
        else
            soundTmp = 0;

        if (soundTmp == 0)
            sound = true;
        else
            sound = false;

        if (sound) {
            soundON.SetActive(true);
            soundOFF.SetActive(false);
            control = 1;
        } else {
            soundON.SetActive(false);
            soundOFF.SetActive(true);
            control = 0;
        }

        PlayerPrefs.SetInt("sound", control);
    }

    /// <summary>
    /// Sends all three settings buttons the same trigger, alternating between "trigger" and
    /// "triggerDesno" on each call.
    /// </summary>
    void DugmiciLevoAnimacija()//animacija za omoguci isključi zvuk i obavestenja
    {
        #region DUGMICI NA LEVOJ STRANI
        string musicPath = "MainScena/Buttons/DugmiciDesno/btnMusic";
        string soundPath = "MainScena/Buttons/DugmiciDesno/btnSound";
        string aboutPath = "MainScena/Buttons/DugmiciDesno/btnAbout";

        GameObject musicButton = GameObject.Find(musicPath);
        GameObject soundButton = GameObject.Find(soundPath);
        GameObject aboutButton = GameObject.Find(aboutPath);
        #endregion

        if (isButtonsDown == 0) {
            musicButton.GetComponent<Animator>().SetTrigger("trigger");
            soundButton.GetComponent<Animator>().SetTrigger("trigger");
            aboutButton.GetComponent<Animator>().SetTrigger("trigger");
            isButtonsDown = 1;
        } else {
            musicButton.GetComponent<Animator>().SetTrigger("triggerDesno");
            soundButton.GetComponent<Animator>().SetTrigger("triggerDesno");
            aboutButton.GetComponent<Animator>().SetTrigger("triggerDesno");
            isButtonsDown = 0;
        }
    }

    /// <summary>
    /// Moves the particle effect to a spot picked by character, then by makeup part (index 0) or
    /// clothing category (index 1), and plays it. The first matching branch wins, and combinations
    /// with no branch play nothing. For example, with character 0, index 1 and komadOdece 0 the
    /// effect plays at (0.24, 1.45). Categories 7 and above have no branch. In this class it is
    /// only called with index 1.
    /// </summary>
    void PlayEfects(int index) {
        if (redBrojLika == 0) {
            if (makeUpDeo == 2 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.11f, -2.3f);
                efekti.Play();
            } else if (makeUpDeo == 3 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.11f, -2.3f);
                efekti.Play();
            } else if (makeUpDeo == 4 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.11f, -2.3f);
                efekti.Play();
            } else if (makeUpDeo == 5 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.11f, -2.3f);
                efekti.Play();
            } else if (komadOdece == 5 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.85f, -4.3f);
                efekti.Play();
            } else if (makeUpDeo == 1 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.85f, -4.3f);
                efekti.Play();
            } else if (makeUpDeo == 6 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.16f, -4.95f);
                efekti.Play();
            } else if (komadOdece == 0 && index == 1) {
                efekti.transform.localPosition = new Vector3(0.24f, 1.45f);
                efekti.Play();
            } else if (komadOdece == 1 && index == 1) {
                efekti.transform.localPosition = new Vector3(0, 3);
                efekti.Play();
            } else if (komadOdece == 3 && index == 1) {
                efekti.transform.localPosition = new Vector3(0, 3);
                efekti.Play();
            } else if (komadOdece == 2 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.05f, 0);
                efekti.Play();
            } else if (komadOdece == 4 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.02f, -7.43f);
                efekti.Play();
            } else if (komadOdece == 6 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.02f, -7.43f);
                efekti.Play();
            }
        } else if (redBrojLika == 1) {
            if (makeUpDeo == 2 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.45f, -1.5f);
                efekti.Play();
            } else if (makeUpDeo == 3 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.45f, -1.5f);
                efekti.Play();
            } else if (makeUpDeo == 4 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.45f, -1.5f);
                efekti.Play();
            } else if (makeUpDeo == 5 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.45f, -1.5f);
                efekti.Play();
            } else if (komadOdece == 5 && index == 1) {
                efekti.transform.localPosition = new Vector3(0.8f, -4.3f);
                efekti.Play();
            } else if (makeUpDeo == 1 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.8f, -4.3f);
                efekti.Play();
            } else if (makeUpDeo == 6 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.35f, -4.95f);
                efekti.Play();
            } else if (komadOdece == 0 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.4f, 2.1f);
                efekti.Play();
            } else if (komadOdece == 1 && index == 1) {
                efekti.transform.localPosition = new Vector3(0, 3);
                efekti.Play();
            } else if (komadOdece == 3 && index == 1) {
                efekti.transform.localPosition = new Vector3(0, 3);
                efekti.Play();
            } else if (komadOdece == 2 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.05f, 0);
                efekti.Play();
            } else if (komadOdece == 4 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.02f, -7.43f);
                efekti.Play();
            } else if (komadOdece == 6 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.02f, -7.43f);
                efekti.Play();
            }
        } else if (redBrojLika == 2) {
            if (makeUpDeo == 2 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.11f, -2.3f);
                efekti.Play();
            } else if (makeUpDeo == 3 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.74f, -1.4f);
                efekti.Play();
            } else if (makeUpDeo == 4 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.74f, -1.4f);
                efekti.Play();
            } else if (makeUpDeo == 5 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.74f, -1.4f);
                efekti.Play();
            } else if (komadOdece == 5 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.85f, -4.3f);
                efekti.Play();
            } else if (makeUpDeo == 1) {
                efekti.transform.localPosition = new Vector3(-0.85f, -4.3f);
                efekti.Play();
            } else if (makeUpDeo == 6 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.16f, -4.95f);
                efekti.Play();
            } else if (komadOdece == 0 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.5f, 1.93f);
                efekti.Play();
            } else if (komadOdece == 1 && index == 1) {
                efekti.transform.localPosition = new Vector3(0, 3);
                efekti.Play();
            } else if (komadOdece == 3 && index == 1) {
                efekti.transform.localPosition = new Vector3(0, 3);
                efekti.Play();
            } else if (komadOdece == 2 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.05f, 0);
                efekti.Play();
            } else if (komadOdece == 4 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.02f, -7.43f);
                efekti.Play();
            } else if (komadOdece == 6 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.02f, -7.43f);
                efekti.Play();
            }
        } else if (redBrojLika == 3) {
            if (makeUpDeo == 2 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.45f, -1.5f);
                efekti.Play();
            } else if (makeUpDeo == 3 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.45f, -1.5f);
                efekti.Play();
            } else if (makeUpDeo == 4 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.45f, -1.5f);
                efekti.Play();
            } else if (makeUpDeo == 5 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.45f, -1.5f);
                efekti.Play();
            } else if (komadOdece == 5 && index == 1) {
                efekti.transform.localPosition = new Vector3(0.8f, -4.3f);
                efekti.Play();
            } else if (makeUpDeo == 1 && index == 0) {
                efekti.transform.localPosition = new Vector3(0.8f, -4.3f);
                efekti.Play();
            } else if (makeUpDeo == 6 && index == 0) {
                efekti.transform.localPosition = new Vector3(-0.35f, -4.95f);
                efekti.Play();
            } else if (komadOdece == 0 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.4f, 2.1f);
                efekti.Play();
            } else if (komadOdece == 1 && index == 1) {
                efekti.transform.localPosition = new Vector3(0, 3);
                efekti.Play();
            } else if (komadOdece == 3 && index == 1) {
                efekti.transform.localPosition = new Vector3(0, 3);
                efekti.Play();
            } else if (komadOdece == 2 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.05f, 0);
                efekti.Play();
            } else if (komadOdece == 4 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.02f, -7.43f);
                efekti.Play();
            } else if (komadOdece == 6 && index == 1) {
                efekti.transform.localPosition = new Vector3(-0.02f, -7.43f);
                efekti.Play();
            }
        }
    }

    /// <summary>
    /// All lock icons sit under one parent, so they show and hide together with the element strip.
    /// </summary>
    void ShowLocks(bool show) {
        katanac.gameObject.SetActive(show);
    }

    /// <summary>
    /// Entry i holds the object at path Button(i + 1), so category 0 maps to "Button1".
    /// GameObject.Find returns null for a missing path, which leaves that entry null.
    /// </summary>
    GameObject[] ButtonsCategories() {
        GameObject[] mButtonsCategories = new GameObject[categoryHolder.childCount];

        for (int i = 0; i < categoryHolder.childCount; i++) {
            try {
                string path = "Canvas/Panel/Scroll View/CategoryHolder/Button" + (i + 1).ToString();
                mButtonsCategories[i] = GameObject.Find(path);
            } catch { }
        }

        return mButtonsCategories;
    }

    /// <summary>
    /// 101 is the same out-of-range index SetButtonState receives when nothing should be
    /// highlighted.
    /// </summary>
    void ResetAktivnihDugmica() {
        dressUpTeksture[redBrojLika].ResetButtons(101);
    }

    /// <summary>
    /// Gives the active sprite to the button at index num and the normal sprite to every other
    /// active button. With num 101, or any index past the last child, all buttons become normal.
    /// For example, ClickChangeBackground passes 14, which highlights "Button15" only when there
    /// are more than 14 categories.
    /// </summary>
    void SetButtonState(int num) {
        GameObject[] mButtonsCategories = ButtonsCategories();

        for (int i = 0; i < categoryHolder.childCount; i++) {
            if (mButtonsCategories[i] != null) {
                if (i == num) {
                    if (mButtonsCategories[i].activeInHierarchy)
                        mButtonsCategories[i].GetComponent<Image>().sprite = imgActive;
                } else {
                    if (mButtonsCategories[i].activeInHierarchy)
                        mButtonsCategories[i].GetComponent<Image>().sprite = imgNormal;
                }
            }
        }
    }

    /// <summary>
    /// In clothing mode, element index + 1 becomes the item number, so tapping element 0 requests
    /// item 1. In background mode the raw index goes to both the background and the button
    /// highlight. Either way the auto-hide timer is stopped so the strip stays open.
    /// </summary>
    public void onBtnElemClick(int index) {
        if (isDressUpButtons == 0)
            DressUpCharacter(index + 1, true);
        else {
            menjajPozadinu.SetBackground(index);
            dressUpTeksture[redBrojLika].SetBtnElemBackground(index);
        }
        voice.PlaySoundKlik();
        kliknutiElement = index;
        // StopCoroutine with a string only stops coroutines started by the same string, so
        // HideElements must keep being started with StartCoroutine("HideElements").
        StopCoroutine("HideElements");
        stopiranaSlideAnimacija = true;
    }

    /// <summary>
    /// Toggles the element strip for a category. Trace: with all flags true, clicking 3 opens it
    /// and sets flag 3 false. Clicking 3 again takes the else branch, resets all flags and closes
    /// it. Clicking 5 while 3 is open opens 5, sets flag 3 back to true and sets flag 5 false.
    /// </summary>
    public void onBtnCategoryClick(int index) {
        scrollbarElem.value = 0; //uvek kada kliknem na dugme postirati na pocetak slidera
        isDressUpButtons = 0; //samo za elemente, ne pozadina
        ResetAktivnihDugmica();
        if (dressUpBtnStatus[index]) {
            SetButtonState(index);
            elementi.gameObject.SetActive(true);
            ShowLocks(true);

            for (int i = 0; i < categoryHolder.childCount; i++) {
                if (index != i)
                    dressUpBtnStatus[i] = true;
                else
                    dressUpBtnStatus[index] = !dressUpBtnStatus[index];
            }
        } else {
            for (int i = 0; i < categoryHolder.childCount; i++) {
                dressUpBtnStatus[i] = true;
            }

            SetButtonState(101);
            elementi.gameObject.SetActive(false);
            ShowLocks(false);
        }
        // After any category click, the next background click opens the background strip.
        btnPoz = true;

        // komadOdece must be set before ShowIcons(0), because GetIconPath reads it to choose the
        // icon folder.
        komadOdece = index;
        voice.PlaySoundKlik();
        ShowIcons(0);

        buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnDressUp1");

        StopCoroutine("HideElements");
        // Restarts the 5-second auto-close from zero on every category click.
        StartCoroutine("HideElements");

        stopiranaSlideAnimacija = false;
    }

    /// <summary>
    /// Switches element taps to background mode and toggles the strip with btnPoz. The loop below
    /// writes 14 flags, so categoryHolder must have at least 14 children.
    /// </summary>
    public void ClickChangeBackground() {
        isDressUpButtons = 2;
        dressUpTeksture[redBrojLika].ResetButtons(7);
        voice.PlaySoundKlik();
        if (btnPoz) {
            SetButtonState(14);
            elementi.gameObject.SetActive(true);
            ShowLocks(true);
        } else {
            elementi.gameObject.SetActive(false);
            ShowLocks(false);
        }
        btnPoz = !btnPoz;
        for (int i = 0; i < 14; i++) {
            dressUpBtnStatus[i] = true;
        }

        ShowIcons(1);
        // Background icons are not locked, so the shop script removes the lock overlays.
        itemsScript.RemoveLocks();

        buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnPozadina");

        StopCoroutine("HideElements");
        StartCoroutine("HideElements");

        stopiranaSlideAnimacija = false;
    }

    /// <summary>
    /// Public hook that cancels the auto-close once. Later calls do nothing until a category or
    /// background click clears the flag.
    /// </summary>
    public void StopAnimHideElements() {
        if (stopiranaSlideAnimacija == false) {
            StopCoroutine("HideElements"); //prekida
            stopiranaSlideAnimacija = true;
        }
    }

    /// <summary>
    /// Five seconds after a strip opens, closes it and resets every flag so the next category or
    /// background click opens again. The loop assumes at least 14 categories.
    /// </summary>
    IEnumerator HideElements() {

        yield return new WaitForSeconds(5f);

        elementi.gameObject.SetActive(false);
        ShowLocks(false);

        for (int i = 0; i < 14; i++) {
            dressUpBtnStatus[i] = true;
        }

        btnPoz = true;

        SetButtonState(101);
    }

    /// <summary>
    /// Starts the first character's voice line, then waits for its clip length minus 0.5 seconds.
    /// The path must lead to an AudioSource with a clip, or the lookup throws. The three coroutines
    /// below follow the same pattern for characters 2 to 4.
    /// </summary>
    IEnumerator DinahTalk() {
        voice.DinahPrica();

        AudioSource audioSourceDinah = GameObject.Find("Scena1/Character1").GetComponent<AudioSource>();

        yield return new WaitForSeconds(audioSourceDinah.clip.length - .5f);
    }

    IEnumerator AriaTalk() {
        voice.AriaPrica();

        AudioSource audioSourceAria = GameObject.Find("Scena2/Character2").GetComponent<AudioSource>();

        yield return new WaitForSeconds(audioSourceAria.clip.length - .5f);
    }

    IEnumerator PhilipTalk() {
        voice.PhilipPrica();

        AudioSource audioSourcePhilip = GameObject.Find("Scena3/Character3").GetComponent<AudioSource>();

        yield return new WaitForSeconds(audioSourcePhilip.clip.length - .5f);
    }

    IEnumerator Character4Talk() {
        voice.Character4Prica();

        AudioSource audioSourceCharacter4 = GameObject.Find("Scena4/Character4").GetComponent<AudioSource>();

        yield return new WaitForSeconds(audioSourceCharacter4.clip.length - .5f);
    }

    void KontrolaPricanja(bool active) {

    }

    /// <summary>
    /// Frees unused assets, waits one second, hides the right-hand button group if it is shown,
    /// then loads the "Loading" scene.
    /// </summary>
    IEnumerator PovratakNaGlavnu() {
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(1f);
        DugmiciDesnoReset();
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// For each element button i, finds "Button i/Image i" and sets its sprite to the i-th sprite
    /// loaded from the icon folder. Index 0 uses the clothing folder for komadOdece, and any other
    /// value uses the background folder. If the folder has fewer sprites than buttons, the
    /// out-of-range error is caught and logged per button. Element buttons start at "Button0",
    /// unlike category buttons.
    /// </summary>
    void ShowIcons(int index) {
        string path = string.Empty;
        GameObject[] elements = new GameObject[elementi.childCount];
        /*
        0 - dress up
        1 - promeni pozadinu
        */
        if (index == 0) {
            #region ELEMENTS
            path = "Canvas/Panel/ScrollViewElementi/Elementi/";

            string iconRoute = GetIconPath(); //dohvatanje putanje ikonica
            for (int i = 0; i < elementi.childCount; i++) {
                elements[i] = GameObject.Find(path + "Button" + i + "/Image" + i);

                if (elements[i]) {
                    try {
                        Sprite[] icons = Resources.LoadAll<Sprite>(iconRoute);
                        elements[i].GetComponent<Image>().sprite = icons[i];
                    } catch {
                        Debug.LogError("Greska prilikom postavljanja ikonica.");
                    }
                }
            }
            // Refreshes the lock state for the current character after the clothing icons are
            // replaced.
            itemsScript.CheckIsUnlock(redBrojLika);
            #endregion
        } else {
            #region BACKGROUND
            path = "Canvas/Panel/ScrollViewElementi/Elementi/";
            string iconRoute = "Ikone/Pozadine";
            //pozivanje svih dugmica iz liste i stavljenje sprajtova
            for (int i = 0; i < elementi.childCount; i++) {
                elements[i] = GameObject.Find(path + "Button" + i + "/Image" + i);
                if (elements[i]) {
                    try {
                        Sprite[] icons = Resources.LoadAll<Sprite>(iconRoute);
                        elements[i].GetComponent<Image>().sprite = icons[i];
                    } catch {
                        Debug.LogError("Greska prilikom postavljanja ikonica pozadine.");
                    }
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Maps komadOdece 0 to 13 to a folder name; for example, 3 gives "Ikone/Character0/Pantalone".
    /// The "-----" placeholders sit at 8, 10 and 12, the same categories Shuffle skips. Values
    /// outside 0 to 13 throw.
    /// </summary>
    string GetIconPath() {
        string[] nizFolder = new string[] { "Haljine", "Majice", "Suknje", "Pantalone", "Rukavice", "Carape", "Cipele", "Dodaci", "-----", "Kosa", "-----", "Naocare", "-----", "Ogrlice" };
        return "Ikone/Character0/" + nizFolder[komadOdece];
    }

    /// <summary>
    /// Fires "dole" on the three settings buttons when settingsDole is 0 and "gore" otherwise, then
    /// flips the flag.
    /// </summary>
    void DugmiciSettingsAnimacija()
    {
        #region DUGMICI SA DESNE STRANE
        string soundPath = "MenuChoose/Dugmici/DugmiciDesno/btnSounds";
        string likePath = "MenuChoose/Dugmici/DugmiciDesno/btnLike";
        string aboutPath = "MenuChoose/Dugmici/DugmiciDesno/btnAbout";

        GameObject btnSound = GameObject.Find(soundPath);
        GameObject btnLike = GameObject.Find(likePath);
        GameObject btnAbout = GameObject.Find(aboutPath);
        #endregion

        if (settingsDole == 0) {
            btnSound.GetComponent<Animator>().SetTrigger("dole");
            btnLike.GetComponent<Animator>().SetTrigger("dole");
            btnAbout.GetComponent<Animator>().SetTrigger("dole");
            settingsDole = 1;
        } else {
            btnSound.GetComponent<Animator>().SetTrigger("gore");
            btnLike.GetComponent<Animator>().SetTrigger("gore");
            btnAbout.GetComponent<Animator>().SetTrigger("gore");
            settingsDole = 0;
        }
    }

    /// <summary>
    /// Alternates the "show" and "hide" triggers on the right-hand group and keeps buttonsDole in
    /// step with them.
    /// </summary>
    void DugmiciDesnoAnimacija()//animacija za promeni karakter, pozadinu, sacuvaj...
    {
        #region DUGMICI SA DESNE STRANE
        string dugmiciDesnoPath = "MainScena/Buttons/btnDesno/ostliHolder";
        GameObject ostaliDugmici = GameObject.Find(dugmiciDesnoPath);
        #endregion

        if (buttonsDole == 0) {
            ostaliDugmici.GetComponent<Animator>().SetTrigger("show");
            buttonsDole = 1;
        } else {
            ostaliDugmici.GetComponent<Animator>().SetTrigger("hide");
            buttonsDole = 0;
        }
    }

    /// <summary>
    /// Sends "hide" only when the group is shown, so the animator never gets two hides in a row.
    /// </summary>
    void DugmiciDesnoReset() {
        string dugmiciDesnoPath = "MainScena/Buttons/btnDesno/ostliHolder";
        GameObject ostaliDugmici = GameObject.Find(dugmiciDesnoPath);

        //ako su u pokazani, sakrij ih
        if (buttonsDole == 1) {
            ostaliDugmici.GetComponent<Animator>().SetTrigger("hide");
            buttonsDole = 0;
        }
    }

    /// <summary>
    /// Picks a random item for every category except the last three. Random.Range with ints
    /// excludes its upper bound, so unlocked categories pick 1 to elementi.childCount - 1 (1 to 14
    /// with 15 elements) and locked ones pick 1 to 3. Categories 8, 10 and 12 are skipped, and
    /// changes are applied 0.1 seconds apart before the background changes.
    /// </summary>
    IEnumerator Shuffle() {
        efekti.Play();

        int[] random = new int[categoryHolder.childCount];

        for (int i = 0; i < categoryHolder.childCount - 3; i++) {
            if (itemsScript.IsUnlocked(redBrojLika, i))
                random[i] = Random.Range(1, elementi.childCount);
            else
                random[i] = Random.Range(1, 4);
        }

        for (int i = 0; i < categoryHolder.childCount - 3; i++) {
            if (i != 8 && i != 10 && i != 12) {
                dressUpTeksture[redBrojLika].PromeniOdecu(redBrojLika, i, random[i], true);
                yield return new WaitForSeconds(.1f);
            }
        }

        menjajPozadinu.Promeni(true);
        yield return new WaitForSeconds(.1f);
    }

    /// <summary>
    /// Moves the character forward and doubles its scale, then opens the photo menu and the camera
    /// panel after 0.1 seconds.
    /// </summary>
    IEnumerator StartPhotoSeassion() {
        vilaPlay.transform.localPosition = new Vector3(0f, 2f, -3f);
        vilaPlay.transform.localScale = new Vector3(2.0f, 2.0f, 1);
        yield return new WaitForSeconds(.1f);
        menuSlikanje.SetActive(true);
        slikanje.SetActive(true);
    }

    /// <summary>
    /// Plays "DugmeAnim" at speed 1 for names containing "btn" and at 0.75 for names containing
    /// "elem". A name containing both plays twice, and the second speed wins. btn must have an
    /// Animation with that clip.
    /// </summary>
    void AnimateButton(GameObject btn) {
        if (btn.name.Contains("btn")) {
            btn.GetComponent<Animation>()["DugmeAnim"].speed = 1f;
            btn.GetComponent<Animation>().Play("DugmeAnim");
        }
        if (btn.name.Contains("elem")) {
            btn.GetComponent<Animation>()["DugmeAnim"].speed = 0.75f;
            btn.GetComponent<Animation>().Play("DugmeAnim");
        }
    }

    /// <summary>
    /// Plays the smaller "Dugme" click animation, only on objects whose name contains "btn".
    /// </summary>
    void AnimateButtonManji(GameObject btn) {
        if (btn.name.Contains("btn")) {
            btn.GetComponent<Animation>()["Dugme"].speed = 1f;
            btn.GetComponent<Animation>().Play("Dugme");
        }
    }

    /// <summary>
    /// Returns the name of the first collider within 30 units along the ray through the given
    /// screen point, or an empty string when nothing is hit.
    /// </summary>
    string RaycastFunct(Vector3 tach) {
        RaycastHit hit;
        Ray rcast = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);

        if (Physics.Raycast(rcast, out hit, 30f)) {
            return hit.transform.name;
        }

        return string.Empty;
    }

    /// <summary>
    /// Draws attention to the more-games button: particles start, the "holder" child animates after
    /// 3 seconds, and the particles stop 2 seconds later.
    /// </summary>
    IEnumerator AktivirajMoreGameDugme2() {
        moreGamesDugme2.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(3f);
        moreGamesDugme2.transform.Find("holder").GetComponent<Animation>().Play();
        yield return new WaitForSeconds(2f);
        moreGamesDugme2.GetComponent<ParticleSystem>().Stop();
    }

    /// <summary>
    /// Applies item brOdece of the current category to the active character, plays the clothing
    /// effect, and reports both numbers joined without a separator. For example, category 3 and
    /// item 12 send "Scenaplay***elem312".
    /// </summary>
    public void DressUpCharacter(int brOdece, bool firstClick) {
        dressUpTeksture[redBrojLika].PromeniOdecu(redBrojLika, komadOdece, brOdece, false);
        PlayEfects(1);

        buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***elem" + komadOdece.ToString() + brOdece.ToString());
    }

    /// <summary>
    /// Does nothing when no rewarded video is available. Otherwise it requests the video and calls
    /// NastaviKlik in the same call.
    /// </summary>
    public void btnClickUnlockAll() {

        bool hasVideo = Adtools_3.DaLiImaVideo();

        if (hasVideo) {
            Debug.Log("Prikazi video reklamu");
            Adtools_3.PrikaziRewardVideo();

            NastaviKlik();
        }
    }

    /// <summary>
    /// Dispatches a click by collider name; names with no case are ignored. Cases that call
    /// GameObject.Find(rez) rely on Update having just stored the hit name in rez.
    /// </summary>
    public void ButtonClickEvent(string name, bool firstClick) {
        switch (name) {
            #region SCENA1
            case "btnMenu": //dugme promeni
                AnimateButton(GameObject.Find(rez));
                DugmiciDesnoAnimacija();
                voice.PlaySoundKlik();
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnMenu");
                break;
            case "btnHome":
                AnimateButtonManji(GameObject.Find(rez));// anim. dugmeta
                voice.PlaySoundKlik();
                StartCoroutine(PovratakNaGlavnu());
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnHome");
                break;
            case "btnPozadina":
                // Changes the background only when neither photo menu is open and the right-hand
                // group is shown.
                if (!MenuChoose.activeSelf && !menuSlikanje.activeSelf && buttonsDole == 1) {
                    menjajPozadinu.Promeni(false);
                    voice.PlaySoundKlik();
                    buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnPozadina");
                }
                break;
            // The banner is hidden and the auto-close stopped even when a menu blocks the rest of
            // this case.
            case "btnSave":
                Adtools_3.HideBanner();
                StopCoroutine("HideElements");
                if (!MenuChoose.activeSelf && !menuSlikanje.activeSelf) {
                    Debug.Log("Screenshot");
                    Adtools_3.showInterstitial("Save");
                    ZadnjiEkran.SetActive(true);
                    voice.PlaySoundKlik();
                    buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnSave");
                }
                break;
            case "btnKamera":
                if (!MenuChoose.activeSelf && !menuSlikanje.activeSelf) {
                    AnimateButtonManji(GameObject.Find(rez));
                    MenuChoose.SetActive(true);
                    // Moves the whole button group out of view while MenuChoose is open. Closing
                    // MenuChoose or pressing Escape restores (0, -25, -3).
                    dugmiciSvi.transform.localPosition = new Vector3(0, 40, 0);
                    buttonsCategories.SetActive(false);
                    voice.PlaySoundKlik();
                    buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnKamera");
                }
                break;
            case "btnCloseMenuChoose": //zatvori slikanje opcije
                MenuChoose.SetActive(false);
                voice.PlaySoundKlik();
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***dugmeCloseMenuChoose");
                dugmiciSvi.transform.localPosition = new Vector3(0, -25, -3);
                buttonsCategories.SetActive(true);
                break;
            case "btnTakePhoto":
                AnimateButton(GameObject.Find(rez));
                menuSlikanje.SetActive(true);
                slikanje.SetActive(true);
                MenuChoose.SetActive(false);
                voice.PlaySoundKlik();
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnTakePhoto");
                break;
            case "btnLoadPhoto":
                AnimateButton(GameObject.Find(rez));
                menuSlikanje.SetActive(true);
                ucitajSliku.SetActive(true);
                MenuChoose.SetActive(false);
                voice.PlaySoundKlik();
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnLoadPhoto");
                break;
            case "Character1":
                StartCoroutine(DinahTalk());
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***Character1");
                break;
            case "Character2":
                StartCoroutine(AriaTalk());
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***Character2");
                break;
            case "Character3":
                StartCoroutine(PhilipTalk());
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***Character3");
                break;
            case "Character4":
                StartCoroutine(Character4Talk());
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***Character4");
                break;
            case "btnRate":

                voice.PlaySoundKlik();
                btnRateUs();
                AnimateButtonManji(GameObject.Find(rez));
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnRate");
                break;
            case "btnShareGame":
                voice.PlaySoundKlik();
                AnimateButtonManji(GameObject.Find(rez));
                komunikacija.SendMessage("Share", string.Empty);
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnShareGame");
                break;
            case "btnCloseShopDialogSP":
                // Same camera reset as the Escape path for the shop dialog.
                Camera.main.transform.localPosition = new Vector3(0, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
                shopDialog.SetActive(false);
                buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnCloseShopDialogSP");
                break;
            case "btnSettings": //animacija dugmeta 
                AnimateButtonManji(GameObject.Find(rez));
                voice.PlaySoundKlik();
                DugmiciLevoAnimacija();
                break;
            case "btnShuffle":
                AnimateButtonManji(GameObject.Find(rez));
                voice.PlaySoundKlikShuffle();
                // voice uses its own shuffle click sound, and Shuffle applies the outfit over
                // several frames.
                StartCoroutine(Shuffle());
                break;
            case "btnCloseMoreGames":
                voice.PlaySoundKlik();
                // Keeps x and z, sets y to 0, and restores the 14 orthographic size. If the final
                // screen is still active, its dialog is shown again.
                Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 0f, Camera.main.transform.localPosition.z);
                Camera.main.orthographicSize = 14f;
                dugmiciSvi.SetActive(true);
                allButtons.SetActive(true);
                elementiSvi.SetActive(true);
                moreGamesDialog.SetActive(false);
                Adtools_3.ShowBanner();
                StartCoroutine(ButtonsColliderState(true));
                if (ZadnjiEkran.activeSelf)
                    dialogZadnji.SetActive(true);

                break;
            // btnPoz1 to btnPoz6 map directly to backgrounds 1 to 6 and report the raw hit name.
            case "btnPoz1":
                voice.PlaySoundKlik();
                menjajPozadinu.SetBackground(1);
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***" + rez);
                break;
            case "btnPoz2":
                voice.PlaySoundKlik();
                menjajPozadinu.SetBackground(2);
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***" + rez);
                break;
            case "btnPoz3":
                voice.PlaySoundKlik();
                menjajPozadinu.SetBackground(3);
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***" + rez);
                break;
            case "btnPoz4":
                voice.PlaySoundKlik();
                menjajPozadinu.SetBackground(4);
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***" + rez);
                break;
            case "btnPoz5":
                voice.PlaySoundKlik();
                menjajPozadinu.SetBackground(5);
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***" + rez);
                break;
            case "btnPoz6":
                voice.PlaySoundKlik();
                menjajPozadinu.SetBackground(6);
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***" + rez);
                break;
            // Both the ON and OFF colliders call the same MusicControl, which flips from the
            // stored value whichever icon was hit. Only the ON variant sends a click message; the
            // sound cases below follow the same pattern.
            case "btnMusicON":
                AnimateButton(GameObject.Find("MainScena/Buttons/DugmiciDesno/btnMusic"));
                voice.PlaySoundKlik();
                MusicControl();
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***" + rez);
                break;
            case "btnMusicOFF":
                AnimateButton(GameObject.Find("MainScena/Buttons/DugmiciDesno/btnMusic"));
                voice.PlaySoundKlik();
                MusicControl();
                break;
            case "btnSoundON":
                AnimateButton(GameObject.Find("MainScena/Buttons/DugmiciDesno/btnSound"));
                voice.PlaySoundKlik();
                SoundControl();
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***" + rez);
                break;
            case "btnSoundOFF":
                AnimateButton(GameObject.Find("MainScena/Buttons/DugmiciDesno/btnSound"));
                voice.PlaySoundKlik();
                SoundControl();
                break;
            // Disables the right-hand colliders after 0.3 seconds and hides the main UI groups
            // while the dialog is open. btnCloseMoreGames and Escape undo these steps.
            case "btnMoreGames":
                Debug.Log("MORE GAME PLAYYY");
                voice.PlaySoundKlik();
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***btnMoreGame");

                StartCoroutine(ButtonsColliderState(false));

                Adtools_3.HideBanner();

                dugmiciSvi.SetActive(false);
                allButtons.SetActive(false);
                elementiSvi.SetActive(false);
                moreGamesDialog.SetActive(true);

                break;
            // Stops the auto-close, disables the right-hand colliders and hides the banner while
            // the about dialog is shown.
            case "btnAbout":
                StopCoroutine("HideElements");
                voice.PlaySoundKlik();
                buttonKomunikacija.SendMessage("ButtonClick", "ScenaBiranje***btnAbout");

                AnimateButton(GameObject.Find(rez));
                StartCoroutine(ButtonsColliderState(false));

                Adtools_3.HideBanner();

                aboutDialog.SetActive(true);
                break;
            case "btnCloseAbout":
                Adtools_3.ShowBanner();
                voice.PlaySoundKlik();
                Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 0f, Camera.main.transform.localPosition.z);
                StartCoroutine(ButtonsColliderState(true));
                aboutDialog.SetActive(false);
                break;
            // Matches btnSave except for the interstitial tag passed to the ad tools. It also
            // reports itself as "btnSave".
            case "btnFinish": //za slikanje, kada je gotov i ispunio objekat
                Adtools_3.HideBanner();
                StopCoroutine("HideElements");
                if (!MenuChoose.activeSelf && !menuSlikanje.activeSelf) {
                    Debug.Log("Screenshot");
                    voice.PlaySoundKlik();
                    buttonKomunikacija.SendMessage("ButtonClick", "Scenaplay***btnSave");
                    Debug.Log("------> REKLAMA NA BUTTON FINISH");
                    Adtools_3.showInterstitial("GameOver_A");
                    ZadnjiEkran.SetActive(true);
                }
                break;
                #endregion
        }
    }

}
