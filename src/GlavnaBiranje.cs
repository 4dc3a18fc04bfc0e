/*
 * Runs the character-select screen. It scales the background to the screen shape and, in Awake,
 * restores the stored unlock, music and voice settings. LateUpdate then slides a scrollbar-driven
 * carousel of four characters from the far end to the first stop before enabling their voices,
 * animators and clicks. Update treats the back key as a dialog stack, eases the carousel to the
 * nearest of four stops after a swipe, and turns raycast hits under a mouse or touch release into
 * button actions. OnSliderChange reads the scrollbar value, plays each character's introduction
 * once per arrival and lights the matching dot in kruzici. Locked characters 2 to 4 open a prompt
 * offering a reward video, while an unlocked pick stores its index in ButtonManager.redBrojLika
 * and loads the Loading scene after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;                                                                                                                                 // UI bibioteka bez koje ne mozesesa koristis Unity UI 
using UnityEngine.EventSystems;                                                                                                                       // ovo je oznaka ako koristis event (klikovi)
using System.Collections.Generic;
using UnityEngine.SceneManagement;


/// <summary>
/// Most state is per instance, but unlocked2 to unlocked4, loadingScene and the link strings are
/// static, so they keep their values across scene loads for the life of the process.
/// </summary>
public class GlavnaBiranje : MonoBehaviour {                                                                                                          // klasa

    public Transform swapCollider;

    /// <summary>
    /// btnSite opens linkSite, btnFacebook hands linkFB to komunikacija and btnPrivacyPolicy opens
    /// linkPP; being static, these strings can be read without a reference to this component.
    /// </summary>
    public static string linkRateUs = "https://play.google.com/store/apps/details?id=com.example.dressup";                                // ovdje mozete linkove za drustvene mreze i da ostavite ocjenu
	public static string linkMoreGames = "https://play.google.com/store/apps/developer?id=Example+Studio";
	public static string linkSite = "http://studio.example/";
	public static string linkFB = "https://www.facebook.com/ExampleStudioPage/";
	public static string linkPP = "https://www.facebook.com/notes/example-studio/privacy-policy/0000000000000000";


	/// <summary>
	/// Update's Escape handling closes quit, about, shop, rate, more games and the video prompt in
	/// that priority order, one panel per key press.
	/// </summary>
	public GameObject quitDialog,shopDialog;                                                                                                          // quit dialog i shop dialog 
    /// <summary>
    /// soundHome plays the click sound and each character's introduction, and StopIntroduceAll
    /// silences all four introductions through it.
    /// </summary>
    public Sound soundHome;																															  // script koji sadrzi sve zvukove za ovu scenu 
	public GameObject allButtons;
    /// <summary>
    /// Every press is reported with SendMessage("ButtonClick", ...) and a scene***button label, so
    /// the receiving object needs a ButtonClick method taking a string or Unity logs an error.
    /// </summary>
    public DugmiciKomunikacija buttonsFlurry;																										  // script za flurry
	public GameObject aboutDialog;
    /// <summary>
    /// homeSound carries the menu music and is switched on or off as a whole object. pitalicaVideo
    /// is the locked-character prompt, and moreGamesDugme is the object whose particles and holder
    /// animation AktivirajMoreGameDugme plays.
    /// </summary>
    public GameObject homeSound,komunikacija,pitalicaVideo,moreGames, moreGamesDugme;

	/// <summary>
	/// Awake only ever sets these to true from PlayerPrefs; ZakljucajSve is the one place in this
	/// class that sets them back to false.
	/// </summary>
	public static bool unlocked2 ;                                                                                                                    // 2, 3 i 4 lik su unapred zakljucani ali to mozete prominiti.  
    public static bool unlocked3 ;
    public static bool unlocked4 ;
	/// <summary>
	/// Index 0 is the padlock of character 2, index 1 of character 3 and index 2 of character 4.
	/// Character2Click to Character4Click test a padlock's activeSelf to choose between the unlock
	/// prompt and loading the scene.
	/// </summary>
	public GameObject[] katanci = new GameObject[3];                                                                                                  // niz za katance

    // =========================================== loading scene i instrukcije za ucitavanje LoadingScene
    public static string loadingScene;

    // =========================================== kruziki do slidera
    public GameObject[] kruzici = new GameObject[4];

    // =========================================== public audio pricaj
    public AudioSource prica1, prica2, prica3, prica4;

    // =========================================== private logici
    private float timer = 2f;
    /// <summary>
    /// 0 means the three side buttons are in their resting position and 1 that they have been
    /// triggered away; DugmiciLevoAnimacija and DugmiciLevoReset flip it.
    /// </summary>
    private int  isButtonsDown = 0;
	private string rez = string.Empty;                                                                                                                // rez je string koji nam sluzi za raycast u slucaju da igrac klikne na dugme 
	/// <summary>
	/// Sizes the lookups in StartCharacterPositions and OnSliderChange and sets the angle step in
	/// PostaviPoziciju.
	/// </summary>
	private int brojLikova = 4;
    /// <summary>
    /// Radius of the circle computed by PostaviPoziciju.
    /// </summary>
    private int udaljenostOdCentra = 4;
    /// <summary>
    /// One flag per carousel stop: OnSliderChange runs a stop's introduction only while its flag is
    /// true, then clears it and re-arms the neighbouring stops.
    /// </summary>
    private bool canIntroduce1 = false, canIntroduce2 = true, canIntroduce3 = false, canIntroduce4  = false;
	/// <summary>
	/// Set on every mouse release and cleared on mouse down, when a swipe snaps onto a stop, or
	/// when the scrollbar lookup throws. While it is true, Update keeps easing the scrollbar toward
	/// a stop.
	/// </summary>
	private bool mouseUpCharacter = false ;
	/// <summary>
	/// Set by Start and cleared by the first IntroduceDinah that reaches the rate-us check, so that
	/// check runs at most once per Start.
	/// </summary>
	private bool showAdds = false;
	/// <summary>
	/// True while LateUpdate plays the opening slide; OnSliderChange ignores scrollbar changes
	/// until it turns false.
	/// </summary>
	private bool startingSlider = true;
	// for time
	private float time = 0;

    // =========================================== music & sound
    public GameObject musicON, musicOFF, soundON,soundOFF;
    /// <summary>
    /// zvuk mirrors the stored music setting and sound mirrors the stored voice setting. For both,
    /// 1 is on and any other value is off, and Awake writes 1 for whichever key is missing.
    /// </summary>
    int zvuk = 0;
    int sound = 0;
    /// <summary>
    /// Working flags for MusicControl and SoundControl, recomputed from PlayerPrefs on every call,
    /// so their starting values have no effect.
    /// </summary>
    bool musicTest =true;
    bool soundTest = true;

    // =========================================== rate us dialog
    public GameObject rateDialog;

    // =========================================== colliderState
    public UnityEngine.UI.GraphicRaycaster charactersCollider;

    // =========================================== otkljucavanje likova
    int otkljucajLika = 0;

    // =========================================== swipe character
    float mouseDown = 0;
    /// <summary>
    /// Screen x positions in pixels of the last press and release; Update compares them to tell a
    /// swipe of more than 3 pixels from a tap.
    /// </summary>
    float mouseUp = 0;
    bool facingRight = true;

	/// <summary>
	/// Paths inside the video prompt looked up with GameObject.Find. That call returns only active
	/// objects, so the prompt must already be active when they are used.
	/// </summary>
	string watchDugme = "PitalicaVideo/Canvas/Zatamni/Image/Watch";
	string textpath = "PitalicaVideo/Canvas/Zatamni/Image/WatchText";

    //Character posiitons
    float[] likoviPozicija = new float[] { -600f, -200f, 200f, 600f};

    //canClickOnCharacter
    bool canClickOnCharacter = true;

    /// <summary>
    /// Paths of the three side buttons that DugmiciLevoAnimacija and DugmiciLevoReset animate
    /// together. The music and sound cases in Update also animate by path, because the hit object's
    /// name is btnMusicON or btnMusicOFF while the animated object is the one at btnMusicPath.
    /// </summary>
    string btnMusicPath = "Canvas/Buttons/DugmiciDesno/btnMusic";
    string btnSoundPath = "Canvas/Buttons/DugmiciDesno/btnSound";
    string btnAboutPath = "Canvas/Buttons/DugmiciDesno/btnAbout";

    private static Dictionary<string, int> bf;





    // ------------------------ ONENABLE

    void OnEnable() {

        // Camera.main.aspect is width divided by height, so values below 1 are portrait screens.
        // The checks run in order and later ones overwrite earlier ones: 0.75 first gets 1.75 and
        // then 1.95, 0.65 keeps 1.75, 0.55 gets 1.47, and anything from 0.6 to 0.63 keeps the
        // scale set in the scene.
        GameObject background = GameObject.Find("Background");
        float aspect = Camera.main.aspect;
        if (aspect > 0.63f)                                             // 19.5 : 9
        {
            background.transform.localScale = new Vector3(1.75f, 1.75f, 1f);
        }
        if (aspect > 0.7f)                                             // 18 : 9 i 2:1  
        {
            background.transform.localScale = new Vector3(1.95f, 1.95f, 1f);
        }
        if (aspect < 0.6f)                                             // 5 : 3 i 4 : 3
        {
            background.transform.localScale = new Vector3(1.47f, 1.47f, 1f);
        }

        StartCoroutine(SacekajMalo());
    }

    /// <summary>
    /// A coroutine started here stops if this GameObject is deactivated. If the screen is
    /// deactivated within that second, the banner call never happens.
    /// </summary>
    IEnumerator SacekajMalo() {
        yield return new WaitForSeconds(1f);

        Adtools_3.ShowBanner();
    }

    // ------------------------ AWAKE

    void Awake () {

		// A character counts as unlocked only when its key holds exactly the marker string written
		// by Kupljen2 to Kupljen4. Any other stored value leaves the static flag and padlock as
		// they are.
		if (PlayerPrefs.HasKey ("Otkljucan2") && PlayerPrefs.GetString("Otkljucan2") == "aaaaa") {
			unlocked2 = true;                                                                                                                         // ako su vec otkljuceni, ucitaj ih odmah za naredni put
			katanci [0].SetActive (false);
		} 

		if (PlayerPrefs.HasKey ("Otkljucan3") && PlayerPrefs.GetString ("Otkljucan3") == "aaaaa") {
			unlocked3 = true;                                                                                                                         // ako su vec otkljuceni, ucitaj ih odmah za naredni put
			katanci [1].SetActive (false);
		} 

		if (PlayerPrefs.HasKey ("Otkljucan4") && PlayerPrefs.GetString ("Otkljucan4") == "aaaaa") {
			unlocked4 = true;                                                                                                                        // ako su vec otkljuceni, ucitaj ih odmah za naredni put
			katanci [2].SetActive (false);
		} 

        //GLasovi i Zvuci
        // if we don't have key for sound
        if (!PlayerPrefs.HasKey("sound"))
        {
            // add sound key
            PlayerPrefs.SetInt("sound", 1);
        }
        // The key was just created if it was missing, so this read always succeeds. A missing key
        // therefore means voices on at 0.9 volume, and any stored value other than 1 mutes prica1
        // to prica4.
        if (PlayerPrefs.HasKey("sound"))
        {
            // set sound var
            sound = PlayerPrefs.GetInt("sound");
        }
        //
        if (sound == 1)
        {
            soundON.SetActive(true);
            soundOFF.SetActive(false);

            prica1.volume = 0.9f;
            prica2.volume = 0.9f;
            prica3.volume = 0.9f;
            prica4.volume = 0.9f;

        }
        else
        {
            soundON.SetActive(false);
            soundOFF.SetActive(true);

            prica1.volume = 0;
            prica2.volume = 0;
            prica3.volume = 0;
            prica4.volume = 0;
        }
        // AKO NEMAS KLJUC VEC SACUVAJ GA, AKO VEC IMAS STAMPAJ GA
        if (!PlayerPrefs.HasKey("zvuk"))
        {
            PlayerPrefs.SetInt("zvuk", 1);
        }
        // Music uses the same default-then-read pattern: a missing key becomes 1, and any value
        // other than 1 deactivates homeSound.
        if (PlayerPrefs.HasKey("zvuk"))
        {
            zvuk = PlayerPrefs.GetInt("zvuk");
        }
        if (zvuk == 1)
        {
            musicON.SetActive(true);
            musicOFF.SetActive(false);
            homeSound.SetActive(true);
            // Activating the object does not enable an AudioSource component that is itself
            // disabled, so both are set.
            homeSound.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            musicOFF.SetActive(true);
            musicON.SetActive(false);
            homeSound.SetActive(false);
        }



    }


    // ------------------------ START

    void Start () {

		// Start runs after this object's Awake and repeats the music choice Awake already made
		// from zvuk.
		Adtools_3.DaLiImaVideo ();
        // Zvuk
        if (zvuk == 1)
        {
            homeSound.SetActive(true);
            homeSound.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            homeSound.SetActive(false);
        }
        //
        charactersCollider.enabled = false;

        // Character clicks stay blocked from here until LateUpdate finishes the opening slide and
        // re-enables charactersCollider.
        startingSlider = true;

		showAdds = true;

    } 


    // ------------------------ LATEUPDATE

    void LateUpdate() {

        // While startingSlider is true this block runs every frame. It looks up the scrollbar,
        // voices and animators again and keeps every voice and animator under the holder disabled,
        // so nothing talks or animates while the carousel slides.
        if (startingSlider) {

            string ScrollPath = "Characters/Holder/ScrollRect/Scrollbar";
            Scrollbar scroll = GameObject.Find(ScrollPath).GetComponent<Scrollbar>();

            string audioPath = "Characters/Holder/ScrollRect/Holder";
            AudioSource[] voices = GameObject.Find(audioPath).GetComponentsInChildren<AudioSource>();

            string animatorPath = "Characters/Holder/ScrollRect/Holder";
            Animator[] animators = GameObject.Find(animatorPath).GetComponentsInChildren<Animator>();

            foreach (Animator animator in animators)
            {
                animator.enabled = false;
            }

            foreach (AudioSource voice in voices)
            {
                voice.enabled = false;
            }

            scroll.numberOfSteps = 1;

            // time grows by deltaTime/1.5 per frame, so the slide from 1 to 0 takes about 1.5
            // seconds. Mathf.Lerp clamps its third argument to 0..1, so once time reaches 1 the
            // value is exactly 0 and the test below passes. At 60 fps time grows about 0.011 per
            // frame and normally ends just above 1, which IntroduceDinah later tests with time >
            // 1.
            scroll.value = Mathf.Lerp(1, 0, time);
            if (time < 1.0f)
            {
                time += Time.deltaTime / 1.5f;

            }

            // The slide ends on the first frame at 0: voices and animators return, the first dot
            // lights, the first introduction starts and character clicks are allowed again.
            // Clearing startingSlider stops this block from repeating, and because canIntroduce1
            // starts false, OnSliderChange does not start the first introduction a second time at
            // value 0.
            if (scroll.value == 0) {

                startingSlider = false;

                scroll.numberOfSteps = 1;

                foreach (AudioSource voice in voices)
                {
                    voice.enabled = true;
                }
                foreach (Animator animator in animators)
                {
                    animator.enabled = true;
                }

                kruzici[0].SetActive(true);

                scroll.value = 0;

                StartCoroutine(IntroduceDinah());

                charactersCollider.enabled = true;
            }
        }
    }


    // ------------------------ UPDATE

    void Update () {

		
		// timer starts at 2, so the more-games effect first plays about 2 seconds in and then
		// every 10 seconds; each run lasts 5 seconds, so runs never overlap.
		timer -= Time.deltaTime;
		if (timer < 0f) {
			StartCoroutine (AktivirajMoreGameDugme ());
			timer = 10f;
		}




		// Each press closes only the first open panel in this order and restores what that panel
		// had disabled. With none open, it opens the quit dialog and blocks character clicks.
		if (Input.GetKeyDown(KeyCode.Escape))                                                                                                        // ako pritisnem back dugme
        {

            // This lets character buttons respond again after CloseDialogEvent cleared the flag.
            canClickOnCharacter = true;

            if (quitDialog.activeSelf)                                                                                                               // ecexi if naredbe sa IF-a na dole 
            {
                quitDialog.SetActive(false);
                charactersCollider.enabled = true;
            }

            else if (aboutDialog.activeSelf)
            {
                aboutDialog.SetActive(false);
				Adtools_3.ShowBanner ();
				// Buttons come back 0.3 s later and character clicks 0.5 s later through the
				// delayed coroutines, not in this frame.
				StartCoroutine (ButtonsColliderState (true));
                StartCoroutine(TurnOnCharColliders(true));
            }


            else if (shopDialog.activeSelf)
            {
                shopDialog.SetActive(false);
            }
            else if (rateDialog.activeSelf)
			{
                rateDialog.SetActive(false);
                StartCoroutine(TurnOnCharColliders(true));
            }
			else if (moreGames.activeSelf)
			{
				moreGames.SetActive(false);
				allButtons.SetActive (true);
				// Leaving the more-games panel resets the camera size to 14, as btnCloseMoreGames
				// does.
				Camera.main.orthographicSize = 14;
				Adtools_3.ShowBanner ();
				StartCoroutine (ButtonsColliderState (true));
				StartCoroutine (TurnOnCharColliders (true));
			}
			else if (pitalicaVideo.activeSelf)
			{
				pitalicaVideo.SetActive(false);
                charactersCollider.enabled = true;
            }
            else
            {
                    quitDialog.SetActive(true);                                                                                               		// IF naredba ispisuje izlazak iz igrice, u suprotnom nista radi igrica 
					charactersCollider.enabled = false;
            }
        }
        

        // SWIPE CHARACTER




        if (mouseUpCharacter && !AD_tools2.reklamaUToku)                                                            	                                // setting up button is clicked or released
        {

			// Snapping runs only after a release and is paused while AD_tools2.reklamaUToku is
			// set.
			string ScrollPath = "Characters/Holder/ScrollRect/Scrollbar";                                                                             	// SCROLLER SWIPE MOBILE CHARACTER
			float smoothingValue = 0;

			// A release that moved 3 pixels or less never snaps, and mouseUpCharacter then stays
			// true until the next press.
			if (Mathf.Abs(mouseUp-mouseDown) > 3)
			{

				// GameObject.Find returns null when the scrollbar is missing or inactive; the
				// resulting exception is caught below.
				try
				{
					Scrollbar scroll = GameObject.Find(ScrollPath).GetComponent<Scrollbar>();
					float swipeValue = scroll.value;

					if (mouseDown - mouseUp >= 0)
						facingRight = true;
					else
						facingRight = false;

					if (facingRight)
					{
						// smoothingValue is 0, so both branches leave swipeValue equal to
						// scroll.value and facingRight does not change the result.
						swipeValue = scroll.value + smoothingValue;

					}
					else
					{
						swipeValue = scroll.value - smoothingValue;

					}

					// Easing: inside a band around a stop (0, 0.33, 0.66, 1) the value moves
					// Time.deltaTime*10 of the way to that stop each frame. At 60 fps that is
					// about 1/6, so 0.35 becomes about 0.3467, then 0.3439, and so on. A value
					// between bands, such as 0.5, is left where it is.
					if (0.3f < swipeValue && swipeValue < 0.36f)
					{
						scroll.value = Mathf.Lerp(swipeValue, 0.33f, Time.deltaTime * 10f);
					}
					else if (swipeValue <= 0.03f)
					{
						scroll.value = Mathf.Lerp(swipeValue, 0f, Time.deltaTime * 10f);
					}
					else if (0.63f <= swipeValue && swipeValue < 0.69f)
					{
						scroll.value = Mathf.Lerp(swipeValue, 0.66f, Time.deltaTime * 10f);
					}
					else if (swipeValue >= 0.97f)
					{
						scroll.value = Mathf.Lerp(swipeValue, 1, Time.deltaTime * 10f);
					}

					// Once the value is within about 0.01 of a stop, it is set exactly and
					// mouseUpCharacter is cleared, which ends the easing. These tests use the
					// value from before this frame's easing, so the exact set lands one frame
					// after the value enters the narrow band.
					if (swipeValue < 0.01)
					{
						mouseUpCharacter = false;
						scroll.value = 0;
					}
					else if (0.32 < swipeValue && swipeValue < 0.34)
					{
						mouseUpCharacter = false;
						scroll.value = 0.33f;
					}
					else if (0.65f < swipeValue && swipeValue < 0.67f)
					{
						mouseUpCharacter = false;
						scroll.value = 0.66f;
					}
					else if (swipeValue > 0.99)
					{
						mouseUpCharacter = false;
						scroll.value = 1;
					}
				}
				catch
				{
					// On any exception the snap is abandoned, and the return skips the rest of
					// Update for this frame, including the mouse-button handling below.
					mouseUpCharacter = false;
					return;
				}
			}
    	}

		// A new press stops any snapping in progress, so the drag is not pulled back, and records
		// the start x for the swipe distance.
		if (Input.GetMouseButtonDown(0))
		{
			mouseUpCharacter = false;
			mouseDown = Input.mousePosition.x;
		}


        // On release the swipe end is recorded, snapping is armed and the object under the pointer
        // is found by a raycast. An action runs only if RaycastAll along the pointer ray also
        // reports an object with that same name.
        if (Input.GetMouseButtonUp(0))                                                                                                               // DODIR ILI KLIK NA DUGMICE
		{

			canClickOnCharacter = true;

			mouseUpCharacter = true;
			mouseUp = Input.mousePosition.x;

			rez = RaycastFunct(Input.mousePosition);                                                                                                 // raycast stavka
			string ret = RaycastFunct(Input.mousePosition);

            if (rez != string.Empty && rez != "Zatamni" && rez != "Slider")
            {
			}
            if (rez == "Zatamni")
            {
                Debug.Log("Zatamni");
            }

            // Hits on Zatamni are excluded from actions, and an empty rez means nothing was hit
            // within 30 units.
            if (rez != string.Empty && rez != "Zatamni" && rez == ret)                                                                                                 // ukoliko je objekat u holderu svi ce se pozivati u sopstvenim metodama 
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit[] hit = Physics.RaycastAll(ray);
                if (hit != null)
                {
                    foreach (RaycastHit e in hit)
                    {
                        if (e.collider.gameObject.name == ret)
                        {
							// Any matched hit, even SliderArea, clears canClickOnCharacter, which
							// Character2Click to Character4Click test; the next release sets it
							// true again.
							canClickOnCharacter = false;
                            switch (e.collider.gameObject.name)
                            {

                                case "SliderArea":
                                    mouseUpCharacter = true;
                                    mouseUp = Input.mousePosition.x;
                                    break;

                                case "btnSettings":



                                    // Settings is ignored while the quit, shop or rate dialog is
                                    // open or an ad is running; otherwise it slides the side
                                    // buttons away or back.
                                    if (!quitDialog.activeSelf && !shopDialog.activeSelf && !rateDialog.activeSelf && !AD_tools2.reklamaUToku)
                                    {
                                        buttonsFlurry.SendMessage("ButtonClick", "ScenaBiranje***btnSettings");
                                        soundHome.PlayClickSound();
                                        AnimateButton(GameObject.Find(rez));
                                        DugmiciLevoAnimacija();
                                    }

                                    break;

                                case "btnSoundSettings":

                                    if (!quitDialog.activeSelf && !shopDialog.activeSelf && !AD_tools2.reklamaUToku)
                                    {
                                        buttonsFlurry.SendMessage("ButtonClick", "ScenaBiranje***btnSoundSettings");
                                        soundHome.PlayClickSound();
                                        AnimateButton(GameObject.Find(rez));
                                    }

                                    break;

								case "btnAbout":
									buttonsFlurry.SendMessage ("ButtonClick", "ScenaBiranje***btnAbout");
									soundHome.PlayClickSound ();
									charactersCollider.enabled = false;
									// GetComponentsInChildren skips inactive children by default,
									// so only BoxColliders on active buttons are disabled here and
									// later re-enabled by ButtonsColliderState.
									BoxCollider[] colliders = allButtons.GetComponentsInChildren<BoxCollider>();
									foreach (BoxCollider item in colliders)
									{
										item.enabled = false;
									}
									Adtools_3.HideBanner ();
			        				// Escape and CloseDialogEvent call ShowBanner again when this
			        				// dialog closes.
			        				Adtools_3.canShowBanner = false;
									aboutDialog.SetActive (true);

									break;

//									Share
                                case "btnShare":
                                    
                                    if (!quitDialog.activeSelf && !shopDialog.activeSelf)
                                    {
										AnimateButton(GameObject.Find(rez));
										buttonsFlurry.SendMessage("ButtonClick", "ScenaBiranje***btnShare");
                                        soundHome.PlayClickSound();
            							komunikacija.SendMessage ("Share", string.Empty);
                                    }
									break;

                                case "btnCloseShop":
                                    // Closing the shop puts the camera back at x 0 and switches it
                                    // to perspective projection.
                                    Camera.main.transform.localPosition = new Vector3(0, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
                                    Camera.main.orthographic = false;
                                    shopDialog.SetActive(false);
                                    buttonsFlurry.SendMessage("ButtonClick", "ScenaBiranje***btnCloseShop");
                                  
									break;

								// MUSIC 

								case "btnMusicON":
									// Both the ON and OFF hits call MusicControl, which flips the
									// stored setting, so either icon toggles music; nothing
									// happens while the about dialog is open.
									if (!aboutDialog.activeSelf)
									{
										AnimateButton(GameObject.Find(btnMusicPath));
										soundHome.PlayClickSound ();
										MusicControl ();
                                    }
									break;

								case "btnMusicOFF":
									if (!aboutDialog.activeSelf)
									{
										AnimateButton(GameObject.Find(btnMusicPath));
										soundHome.PlayClickSound ();
										MusicControl ();
                                    }
                                    break;

								// SOUND

								case "btnSoundON":
									// As with music, either sound icon toggles the voice setting
									// through SoundControl.
									if (!aboutDialog.activeSelf)
									{
										AnimateButton(GameObject.Find(btnSoundPath));
										soundHome.PlayClickSound ();
										SoundControl ();
                                    }
                                    break;

								case "btnSoundOFF":
									if (!aboutDialog.activeSelf)
									{
										AnimateButton(GameObject.Find(btnSoundPath));
										soundHome.PlayClickSound ();
										SoundControl ();
                                    }
									break;

							case "btnRateMain":
								if (!aboutDialog.activeSelf) {
									AnimateButton (GameObject.Find (rez));
									buttonsFlurry.SendMessage ("ButtonClick", "ScenaBiranje***btnRateMain");
									soundHome.PlayClickSound ();
									// Passing false leaves rateDialog and the character collider
									// untouched.
									btnRateUs(false);
                                }
								break;

								// MORE GAMES 

								case "btnMoreGames":
									Debug.Log ("MORE GAMEEESSSS");
									buttonsFlurry.SendMessage ("ButtonClick", "ScenaBiranje***btnMoreGames");
									soundHome.PlayClickSound ();
									charactersCollider.enabled = false;
									Adtools_3.HideBanner ();
									Adtools_3.canShowBanner = false;
									// Character clicks and the banner stay off until
									// btnCloseMoreGames or Escape closes the panel.
									moreGames.SetActive (true);
                                    break;

								case "btnCloseMoreGames":									
									// Closing restores the button row, the camera size of 14, the
									// banner and character clicks in the same frame; Escape
									// instead re-enables buttons and characters after short
									// delays.
									allButtons.SetActive (true);
									moreGames.SetActive (false);
									Camera.main.orthographicSize = 14;
									Adtools_3.ShowBanner ();
									charactersCollider.enabled = true;
									buttonsFlurry.SendMessage ("ButtonClick", "ScenaBiranje***btnCloseMoreGames");
                                    
									break;
							}

                        }
                    }
                }
            }
        }
    }




	void StartCharacterPositions()
    {
        
        // The stored language code picks one of four layouts. Matching uses string.Contains on a
        // comma-separated list, so a code matches if it appears anywhere in that text, and the
        // lists are tried in order.
        string jezik = PlayerPrefs.GetString("jezik", "local_en");
        string trokolonni = "local_en, local_bl, local_cz, local_de, local_el, local_fr, local_hr, local_hu, local_nl, local_pl, local_ru, local_sr, local_sw";
        string dvekolonni = "local_ar, local_es, local_it, local_pt, local_ro, local_tr";
        string jednokolona = "local_in, local_ko, local_ms, local_th, local_vi, local_zh";

        GameObject[] likovi = new GameObject[brojLikova];

        string Lik = string.Empty;
        for (int i = 0; i < brojLikova; i++)
        {
            Lik = "Characters/Holder/ScrollRect/Holder/Button" + (i + 1).ToString();
            likovi[i] = GameObject.Find(Lik);

        }

        // likoviPozicija holds -600, -200, 200, 600, and this list and the fallback put Button1 to
        // Button4 in that left-to-right order.
        if (trokolonni.Contains(jezik))
        {
            likovi[0].transform.localPosition =new Vector3(likoviPozicija[0], 0, 0);                                                                    

            likovi[1].transform.localPosition = new Vector3(likoviPozicija[1], 0, 0);                                                  
            
            likovi[2].transform.localPosition = new Vector3(likoviPozicija[2], 0, 0);
            
            likovi[3].transform.localPosition = new Vector3(likoviPozicija[3], 0, 0);
        }
        else if (dvekolonni.Contains(jezik))
        {
            // Button1 goes to 200 and Button3 to -600, giving the left-to-right order Button3,
            // Button2, Button1, Button4.
            likovi[0].transform.localPosition = new Vector3(likoviPozicija[2], 0, 0);                                                                    
            
            likovi[1].transform.localPosition = new Vector3(likoviPozicija[1], 0, 0);                                                 
            
            likovi[2].transform.localPosition = new Vector3(likoviPozicija[0], 0, 0);
            
            likovi[3].transform.localPosition = new Vector3(likoviPozicija[3], 0, 0);
        }
        else if (jednokolona.Contains(jezik))
        {

            // The left-to-right order here is Button4, Button2, Button1, Button3: Button1 at 200,
            // Button2 at -200, Button3 at 600 and Button4 at -600.
            likovi[0].transform.localPosition = new Vector3(likoviPozicija[2], 0, 0);                                                                   
            
            likovi[1].transform.localPosition = new Vector3(likoviPozicija[1], 0, 0);                                                  
            
            likovi[2].transform.localPosition = new Vector3(likoviPozicija[3], 0, 0);
            
            likovi[3].transform.localPosition = new Vector3(likoviPozicija[0], 0, 0);
        }
        else
        {

            likovi[0].transform.localPosition = new Vector3(likoviPozicija[0], 0, 0);                                                                  
            
            likovi[1].transform.localPosition = new Vector3(likoviPozicija[1], 0, 0);                                                
            
            likovi[2].transform.localPosition = new Vector3(likoviPozicija[2], 0, 0);
            
            likovi[3].transform.localPosition = new Vector3(likoviPozicija[3], 0, 0);
        }
    }

    /// <summary>
    /// BtnK1 to BtnK4 jump the scrollbar to 0, 0.33, 0.66 and 1, the same values the swipe snapping
    /// settles on, and light only the matching dot. Each value lies inside the band OnSliderChange
    /// tests for that stop.
    /// </summary>
    public void BtnK1(Scrollbar scroll)
    {
        scroll.value = 0f;
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                kruzici[i].SetActive(true);
            }
            else
            {
                kruzici[i].SetActive(false);
            }

        }
    }
    public void BtnK2(Scrollbar scroll)
    {
        scroll.value = 0.33f;
        for (int i = 0; i < 4; i++)
        {
            if (i == 1)
            {
                kruzici[i].SetActive(true);
            }
            else
            {
                kruzici[i].SetActive(false);
            }

        }
    }
    public void BtnK3(Scrollbar scroll)
    {
        scroll.value = 0.66f;
        for (int i = 0; i < 4; i++)
        {
            if (i == 2)
            {
                kruzici[i].SetActive(true);
            }
            else
            {
                kruzici[i].SetActive(false);
            }

        }
    }
    public void BtnK4(Scrollbar scroll)
    {
        scroll.value = 1f;
        for (int i = 0; i < 4; i++)
        {
            if (i == 3)
            {
                kruzici[i].SetActive(true);
            }
            else
            {
                kruzici[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Opens linkSite with Application.OpenURL and reports the click as about***linkSite.
    /// </summary>
    public void btnSite() {

		Application.OpenURL (linkSite);
		buttonsFlurry.SendMessage("ButtonClick", "about***linkSite");
		}


	/// <summary>
	/// linkFB is not opened here; komunikacija receives it through a FaceLike message.
	/// </summary>
	public void btnFacebook() {

		komunikacija.SendMessage ("FaceLike", linkFB);
		buttonsFlurry.SendMessage ("ButtonClick", "about***linkFacebook");
	}

    public void btnMoreGames()
    {
		Adtools_3.moreGames ();

	}

    public void btnPrivacyPolicy()
    {
        Debug.Log("Privacy Policy");
        Application.OpenURL(linkPP);
    }

    /// <summary>
    /// With close true, the rate dialog is hidden and character clicks return 0.5 s later. With
    /// false, as from the main rate button in Update, only the rating call and the report happen.
    /// </summary>
    public void btnRateUs(bool close)
    {

		Adtools_3.Rate ();
		buttonsFlurry.SendMessage ("ButtonClick", "about***linkGoogle+");

		if (close)
		{
			rateDialog.SetActive (false);
			StartCoroutine (TurnOnCharColliders (true));
		}





	}


	/// <summary>
	/// Waits 0.3 s and then sets every BoxCollider under allButtons that is active at that moment;
	/// a button still inactive then keeps its previous collider state.
	/// </summary>
	private IEnumerator ButtonsColliderState(bool active)
	{
		yield return new WaitForSeconds (0.3f);
		BoxCollider[] colliders = allButtons.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider item in colliders)
		{
			item.enabled = active;
		}
	}

    /// <summary>
    /// The unlock is kept both in memory and in PlayerPrefs under the marker Awake checks, so it
    /// survives restarts. Hiding the padlock at once makes the next Character2Click load the scene
    /// instead of the prompt.
    /// </summary>
    public void Kupljen2()
    {
		unlocked2 = true;                                                                                                                                  
		PlayerPrefs.SetString ("Otkljucan2", "aaaaa");                                                                                                    
		katanci [0].SetActive (false);
	}

    /// <summary>
    /// Same as Kupljen2 for character 3, using padlock index 1.
    /// </summary>
    public void Kupljen3()
    {
		unlocked3 = true;                                                                                                                                
		PlayerPrefs.SetString ("Otkljucan3", "aaaaa");                                                                                                      
		katanci [1].SetActive (false);
    }

    /// <summary>
    /// Same as Kupljen2 for character 4, using padlock index 2.
    /// </summary>
    public void Kupljen4()
	{
        unlocked4 = true;                                                                                                                                  
		PlayerPrefs.SetString ("Otkljucan4", "aaaaa");                                                                                                         
		katanci [2].SetActive (false);
	}

	/// <summary>
	/// The unlock happens only if Adtools_3.odgledanVideo is already true when PrikaziRewardVideo
	/// returns. otkljucajLika, set by the character click that opened the prompt, picks which of
	/// Kupljen2 to Kupljen4 runs, and the prompt is closed in every case.
	/// </summary>
	public void pustiVideoReweard()
	{
		Adtools_3.PrikaziRewardVideo ();

			if (otkljucajLika == 2 && Adtools_3.odgledanVideo)
			{
				Adtools_3.odgledanVideo = false;
				Kupljen2 ();
			}
			else if (otkljucajLika == 3 && Adtools_3.odgledanVideo)
			{
				Adtools_3.odgledanVideo = false;
				Kupljen3 ();
			}
			else if (otkljucajLika == 4 && Adtools_3.odgledanVideo)
			{
				Kupljen4 ();
			}
			else
			{
				// When no unlock runs the watched flag is cleared, so a later call cannot unlock
				// from an earlier result.
				Adtools_3.odgledanVideo = false;
				Debug.Log ("Video je odgledan ali je doslo do neke greske i nije otkljucan lik!");
			}
		pitalicaVideo.SetActive (false);

	}

	/// <summary>
	/// Padlocks in katanci are not touched here; Awake hides them on the next load, when the stored
	/// marker is read back.
	/// </summary>
	public void OtkljucajSve()
    {
        unlocked2 = true;                                                                                                                                  
        unlocked3 = true;                                                                                                                                 
        unlocked4 = true;                                                                                                                                 
								                                                                                                                        

        PlayerPrefs.SetString("Otkljucan2", "aaaaa");                                                                                                    
        PlayerPrefs.SetString("Otkljucan3", "aaaaa");                                                                                                      
        PlayerPrefs.SetString("Otkljucan4", "aaaaa");                                                                                                      
    }

    /// <summary>
    /// The empty string fails the marker test in Awake, so the characters load locked next time;
    /// padlocks already hidden in this scene stay hidden.
    /// </summary>
    public void ZakljucajSve()
    { 
		 unlocked2 = false;                                                                                                                                 
		 unlocked3 = false;                                                                                                                                  
		 unlocked4 = false;                                                                                                                                  

        PlayerPrefs.SetString("Otkljucan2", string.Empty);                                                                                                    
        PlayerPrefs.SetString("Otkljucan3", string.Empty);                                                                                                  
        PlayerPrefs.SetString("Otkljucan4", string.Empty);                                                                                                  
    }


    /// <summary>
    /// loadingScene is set to ScenaPlay whatever name is passed, and the scene called name loads
    /// after a one-second wait.
    /// </summary>
    private IEnumerator MyLoadLevel(string name)                                                                                                         // loading scena 
    {
        loadingScene = "ScenaPlay";                                                                                                                      // ova loading scena je povezana za sve scene 

        yield return new WaitForSeconds(1.0f);
		Application.LoadLevel (name);

    }

    /// <summary>
    /// Plays the first character's introduction. With voices on, it waits the clip length minus
    /// half a second, so a 4 s clip gives 3.5 s; with voices off, it skips the wait and goes
    /// straight on.
    /// </summary>
    IEnumerator IntroduceDinah()
    {
        // ZVUKOVI PRICANJA
        int mySound = PlayerPrefs.GetInt("sound", 1);

        // play intro 1 Dinah
        soundHome.PlayIntroduceDinah();

        string audioPath = "Characters/Holder/ScrollRect/Holder/Button1";
        GameObject talk1 = GameObject.Find(audioPath);
        AudioSource audioSourceDinah = GameObject.Find(audioPath).GetComponent<AudioSource>();
        if (talk1)
        {
            if (mySound == 1)
            {
                yield return new WaitForSeconds(audioSourceDinah.clip.length - 0.5f);
                
            }
        }
        else
        {
            yield return null;
        }

        talk1 = GameObject.Find(audioPath);
        if (talk1)
        {
            if (mySound == 1)
            {
                Debug.Log("*** ZAVRSIO PRICANJE ***");
            }
        }
        else
        {
           yield return null;
        }

		// The rate-us check runs only when the opening slide has left time above 1 and only on the
		// first pass after Start. At a stored brUlaza of exactly 3, the count is raised to 4,
		// character clicks are blocked and the rate dialog opens, so the same count cannot trigger
		// it again.
		if (time > 1.0f) {
			
			yield return new WaitForSeconds (0.2f);

			if (showAdds) {
				int brojUlaza = PlayerPrefs.GetInt ("brUlaza", 0);

				if (brojUlaza == 3) {

					Debug.Log ("RATE US");
					brojUlaza += 1;
					PlayerPrefs.SetInt ("brUlaza", brojUlaza);
					charactersCollider.enabled = false;
					rateDialog.SetActive (true);
				}

				showAdds = false;
			}
		}
    }

    /// <summary>
    /// Applies state to charactersCollider after 0.5 s, which is later than ButtonsColliderState's
    /// 0.3 s when both are started together.
    /// </summary>
    private IEnumerator TurnOnCharColliders(bool state)
    {
        yield return new WaitForSeconds(0.5f);
        charactersCollider.enabled = state;
    }

	/// <summary>
	/// Particles run for 5 seconds, and the Animation on the child named holder starts 3 seconds
	/// in; moreGamesDugme needs a ParticleSystem and that child needs an Animation.
	/// </summary>
	private IEnumerator AktivirajMoreGameDugme()
	{
		moreGamesDugme.GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (3f);
		moreGamesDugme.transform.Find ("holder").GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (2f);
		moreGamesDugme.GetComponent<ParticleSystem> ().Stop ();
	}

    /// <summary>
    /// Same timing as IntroduceDinah for the second character, with nothing after the wait.
    /// </summary>
    IEnumerator IntroduceAria()
    {

		int mySound = PlayerPrefs.GetInt("sound", 1);

		// play intro 2 Aria
		soundHome.PlayIntroduceAria();

		string audioPath = "Characters/Holder/ScrollRect/Holder/Button2";
		GameObject talk2 = GameObject.Find(audioPath);
		AudioSource audioSourceAria = GameObject.Find(audioPath).GetComponent<AudioSource>();
		if (talk2)
		{
			if (mySound == 1)
			{
				yield return new WaitForSeconds(audioSourceAria.clip.length - 0.5f);
			}
		}
		else
		{
			yield return null;
		}

		talk2 = GameObject.Find(audioPath);
		if (talk2)
		{
			if (mySound == 1)
			{
				yield return null;
			}
		}
		else
		{
			yield return null;
		}

    }

    /// <summary>
    /// Same timing as IntroduceDinah for the third character, with nothing after the wait.
    /// </summary>
    IEnumerator IntroducePhilip()
    {
		// ZVUKOVI PRICANJA
		int mySound = PlayerPrefs.GetInt("sound", 1);

		// play intro 3 Philip
		soundHome.PlayIntroducePhilip();

		string audioPath = "Characters/Holder/ScrollRect/Holder/Button3";
		GameObject talk3 = GameObject.Find(audioPath);
		AudioSource audioSourcePhilip = GameObject.Find(audioPath).GetComponent<AudioSource>();
		if (talk3)
		{
			if (mySound == 1)
			{
				yield return new WaitForSeconds(audioSourcePhilip.clip.length - 0.5f);
			}
		}
		else
		{
			yield return null;
		}

		talk3 = GameObject.Find(audioPath);
		if (talk3)
		{
			if (mySound == 1)
			{
				yield return null;
			}
		}
		else
		{
			yield return null;
		}

    }

	/// <summary>
	/// Same timing as IntroduceDinah for the fourth character, with nothing after the wait.
	/// </summary>
	IEnumerator IntroduceCharacter4()
    {
		int mySound = PlayerPrefs.GetInt("sound", 1);

        // play intro 4
        soundHome.PlayIntroduceCharacter4();

		string audioPath = "Characters/Holder/ScrollRect/Holder/Button4";
		GameObject talk4 = GameObject.Find(audioPath);
		AudioSource audioSourceCharacter4 = GameObject.Find(audioPath).GetComponent<AudioSource>();
		if (talk4)
		{
			if (mySound == 1)
			{
				yield return new WaitForSeconds(audioSourceCharacter4.clip.length - 0.5f);
			}
		}
		else
		{
			yield return null;
		}

		talk4 = GameObject.Find(audioPath);
		if (talk4)
		{
			if (mySound == 1)
			{
				yield return null;
			}
		}
		else
		{
			yield return null;
		}

    }


    /// <summary>
    /// Places index pos on a circle of radius udaljenostOdCentra in the x-z plane at height 1,
    /// stepping -2π/brojLikova per index. With 4 characters and radius 4, pos 0 gives (0, 1, -4),
    /// pos 1 gives (-4, 1, 0) and pos 2 gives (0, 1, 4).
    /// </summary>
    Vector3 PostaviPoziciju(int pos)
    {
        float angle = -2 * Mathf.PI / brojLikova;                                                                                                     // Racunanje pozicije za svaki lik
        float x = udaljenostOdCentra * Mathf.Sin(angle * pos);                                                                                        // koristece trigometrijsku funkciju za krug
        float y = udaljenostOdCentra * Mathf.Cos(angle * pos);

        return new Vector3(x, 1, -y);
    }

    private void DugmiciLevoAnimacija()
    {


        GameObject goMusic = GameObject.Find(btnMusicPath);                                                                                                 // music dugme
        GameObject goSound = GameObject.Find(btnSoundPath);                                                                                                // sound dugme
        GameObject goAbout = GameObject.Find(btnAboutPath);                                                                                                // about dugme

        // A first press sends trigger to all three buttons and marks them down. A later press
        // sends triggerDesno only once one of the animators has reached the named left state;
        // while the slide is still running, the press does nothing and isButtonsDown stays 1.
        if (isButtonsDown == 0)                                                                                                                         // dok izvrsi je da su
        {
            goSound.GetComponent<Animator>().SetTrigger("trigger");
            goMusic.GetComponent<Animator>().SetTrigger("trigger");
            goAbout.GetComponent<Animator>().SetTrigger("trigger");


            isButtonsDown = 1;
        }
        else if (goSound.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("btnSound_levo") || goMusic.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("btnMusic_levo") || goAbout.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("btnMusic_levo"))
        {

            goSound.GetComponent<Animator>().SetTrigger("triggerDesno");
            goMusic.GetComponent<Animator>().SetTrigger("triggerDesno");
            goAbout.GetComponent<Animator>().SetTrigger("triggerDesno");

            isButtonsDown = 0;
        }
    }

    private void DugmiciLevoReset()
    {
        GameObject goMusic = GameObject.Find(btnMusicPath);                                                                                                 // music dugme
        GameObject goSound = GameObject.Find(btnSoundPath);                                                                                                // sound dugme
        GameObject goAbout = GameObject.Find(btnAboutPath);                                                                                                // about dugme

        // Sends gore to all three buttons only when they are down, then marks them as resting.
        if (isButtonsDown == 1)                                                                                                                         // dok izvrsi je da su
        {
            goMusic.GetComponent<Animator>().SetTrigger("gore");
            goSound.GetComponent<Animator>().SetTrigger("gore");
            goAbout.GetComponent<Animator>().SetTrigger("gore");


            isButtonsDown = 0;
        }
    }


    private void AnimateButton(GameObject btn)
    {

        // Plays the clip named DugmeAnim at normal speed on objects whose name contains btn; btn
        // must not be null and needs an Animation component holding that clip.
        if (btn.name.Contains("btn"))                                                                                                                   // u slucaju da sadrzes btn u imenu raspoznaci to za dugme
        {                                                                                                                                               // ubaciuj animaciju sa istim imenom kao btn + Anim kao anim state
            btn.GetComponent<Animation>()["DugmeAnim"].speed = 1.0f;
            btn.GetComponent<Animation>().Play("DugmeAnim");
        }
    }




    string RaycastFunct(Vector3 tach)
    {
        RaycastHit hit;
		// Casts up to 30 units through the screen point and returns the name of the nearest
		// collider's transform, or an empty string on a miss; only 3D physics colliders can be
		// hit.
		Ray ray = Camera.main.ScreenPointToRay (tach + Vector3.forward * 4.71f);
        
        if (Physics.Raycast(ray, out hit, 30f))                                                                                                         // ova raycast metoda je bitna za raspoznavanje dali je button na holderu pritisnut
        {
            return hit.transform.name;
        }
        else
        {
            return string.Empty;
        }
    }



    /// <summary>
    /// Reports the quit, plays the click sound and unloads unused assets before Application.Quit,
    /// which has no effect in the editor.
    /// </summary>
    public void QuitGame()                                                                                                                              // quit game ukoliko je btn yes pritisnut 
    {
        buttonsFlurry.SendMessage("ButtonClick", "ScenaBiranje***Quit");
        soundHome.PlayClickSound();
        Resources.UnloadUnusedAssets();
        Debug.Log("Izlazim iz igre");
        Application.Quit();

    }



    public void CloseDialogEvent(GameObject obj)                                                                                                       // ako se briše ovaj metod nede radit close dialog 
    {

		// The banner is shown again only for objects named AboutDialog or MoreGames.
		if (obj.name.Equals ("AboutDialog") || obj.name.Equals ("MoreGames")) {
			Adtools_3.ShowBanner ();
		}

        buttonsFlurry.SendMessage("ButtonClick", "ScenaBiranjeShop***Cancel");

        soundHome.PlayClickSound();
		// Buttons return after 0.3 s and characters after 0.5 s, while canClickOnCharacter stays
		// false until the next mouse release in Update sets it again.
		StartCoroutine(ButtonsColliderState(true));
        StartCoroutine(TurnOnCharColliders(true));
        obj.SetActive (false);
		canClickOnCharacter = false;

	
    }




	public void Character1Click()
	{
		// The first character has no padlock or canClickOnCharacter test. It stops every
		// introduction, stores index 0 in ButtonManager.redBrojLika, requests the Ulaz
		// interstitial and loads Loading after one second.
		Adtools_3.DaLiImaVideo ();

		Adtools_3.canShowBanner = false;

		StopIntroduceAll();

		buttonsFlurry.SendMessage("ButtonClick", "ScenaBiranje***Character1");
		ButtonManager.redBrojLika = 0;
		Adtools_3.showInterstitial ("Ulaz");
		StartCoroutine(MyLoadLevel("Loading"));

	} 

	public void Character2Click()
	{
		Adtools_3.DaLiImaVideo ();
		// Clicks are ignored during an ad or while canClickOnCharacter is false, and with the
		// padlock showing the video prompt opens instead of the scene.
		if(!AD_tools2.reklamaUToku && canClickOnCharacter){

			if (katanci [0].activeSelf) {

				// The prompt is activated first because the GameObject.Find lookups below see only
				// active objects.
				pitalicaVideo.SetActive (true);

				if (Adtools_3.imaRewardVideo) {
					otkljucajLika = 2;
					GameObject.Find(textpath).GetComponent<Text>().text = "W a t c h  v i d e o \n a n d  u n l o c k ?";
					GameObject.Find(textpath).GetComponent<Text>().lineSpacing = 1.5f;

					GameObject.Find(textpath).GetComponent<RectTransform> ().localPosition = new Vector3 (0f, 50f, 0f);
					GameObject.Find(textpath).GetComponent<Text>().fontSize = 35;

					// transform.Find reaches the Watch button even after the locked branch
					// deactivated it, which GameObject.Find cannot do.
					pitalicaVideo.transform.Find ("Canvas/Zatamni/Image/Watch").gameObject.SetActive (true);
				} else {
					// Without a reward video the prompt shows a locked message in a larger font
					// and hides the Watch button, and otkljucajLika keeps its previous value.
					GameObject.Find(textpath).GetComponent<Text>().text = "L O C K E D !";

					GameObject.Find(textpath).GetComponent<Text>().lineSpacing = 1f;
					GameObject.Find(textpath).GetComponent<RectTransform> ().localPosition = new Vector3 (0f, 0f, 0f);
					GameObject.Find(textpath).GetComponent<Text>().fontSize = 60;

					GameObject.Find(watchDugme).SetActive (false);
				}

			} else {
				Adtools_3.canShowBanner = false;

				StopIntroduceAll();

				buttonsFlurry.SendMessage ("ButtonClick", "ScenaBiranje***Character2");
				// redBrojLika is zero-based, so the second character stores 1.
				ButtonManager.redBrojLika = 1;
				Adtools_3.showInterstitial ("Ulaz");
				StartCoroutine (MyLoadLevel ("Loading"));
			}
				
		}
	} 

	public void Character3Click()
	{
		// Same flow as Character2Click, with padlock index 1, otkljucajLika 3 and character index
		// 2.
		Adtools_3.DaLiImaVideo ();
		if (!AD_tools2.reklamaUToku && canClickOnCharacter) {

			if (katanci [1].activeSelf) {

				pitalicaVideo.SetActive (true);


				if (Adtools_3.imaRewardVideo) {
					otkljucajLika = 3;
					GameObject.Find (textpath).GetComponent<Text> ().text = "W a t c h  v i d e o \n a n d  u n l o c k ?";
					GameObject.Find (textpath).GetComponent<Text> ().lineSpacing = 1.5f;
					GameObject.Find (textpath).GetComponent<RectTransform> ().localPosition = new Vector3 (0f, 50f, 0f);
					GameObject.Find (textpath).GetComponent<Text> ().fontSize = 35;


					pitalicaVideo.transform.Find ("Canvas/Zatamni/Image/Watch").gameObject.SetActive (true);



				} else {
					GameObject.Find (textpath).GetComponent<Text> ().text = "L O C K E D !";

					GameObject.Find (textpath).GetComponent<Text> ().lineSpacing = 1f;
					GameObject.Find (textpath).GetComponent<RectTransform> ().localPosition = new Vector3 (0f, 0f, 0f);
					GameObject.Find (textpath).GetComponent<Text> ().fontSize = 60;


					GameObject.Find (watchDugme).SetActive (false);
				}

			} else {
				
				Adtools_3.canShowBanner = false;

				StopIntroduceAll();

				buttonsFlurry.SendMessage ("ButtonClick", "ScenaBiranje***Character3");
				ButtonManager.redBrojLika = 2;
				Adtools_3.showInterstitial ("Ulaz");
				StartCoroutine (MyLoadLevel ("Loading"));
			}

		}
	} 

	public void Character4Click()
	{
		// Same flow again, with padlock index 2, otkljucajLika 4 and character index 3; this path
		// also hides the banner before the interstitial.
		Adtools_3.DaLiImaVideo ();
		if(!AD_tools2.reklamaUToku && canClickOnCharacter){

		if (katanci [2].activeSelf) {

			pitalicaVideo.SetActive (true);

			if (Adtools_3.imaRewardVideo) {
				otkljucajLika = 4;
					GameObject.Find (textpath).GetComponent<Text> ().text = "W a t c h  v i d e o \n a n d  u n l o c k ?";
					GameObject.Find (textpath).GetComponent<Text> ().lineSpacing = 1.5f;
					GameObject.Find (textpath).GetComponent<RectTransform> ().localPosition = new Vector3 (0f, 50f, 0f);
					GameObject.Find (textpath).GetComponent<Text> ().fontSize = 35;

					pitalicaVideo.transform.Find ("Canvas/Zatamni/Image/Watch").gameObject.SetActive (true);
			} else {
					GameObject.Find (textpath).GetComponent<Text> ().text = "L O C K E D !";

					GameObject.Find (textpath).GetComponent<Text> ().lineSpacing = 1f;
					GameObject.Find (textpath).GetComponent<RectTransform> ().localPosition = new Vector3 (0f, 0f, 0f);
					GameObject.Find (textpath).GetComponent<Text> ().fontSize = 60;

					GameObject.Find (watchDugme).SetActive (false);
			}
		} else {
			Adtools_3.canShowBanner = false;

			StopIntroduceAll();

			buttonsFlurry.SendMessage ("ButtonClick", "ScenaBiranje***Character4");
			ButtonManager.redBrojLika = 3;
			Adtools_3.HideBanner ();
			Adtools_3.showInterstitial ("Ulaz");
			StartCoroutine (MyLoadLevel ("Loading"));
		}
			}
	} 

    void StopIntroduceAll()
    {
        // Stops all four introductions, so none keeps talking while the next scene loads.
        soundHome.StopIntroduceCharacter1();
        soundHome.StopIntroduceCharacter2();
        soundHome.StopIntroduceCharacter3();
		soundHome.StopIntroduceCharacter4();
    }

    public void OnSliderChange()                                                                                                                      // scrollbar je nadamo samo u gornijem dijelu sa pomjeranjem slidera likovi se pomjeraju - metod je pozvan kad se slider pomjera
    {

        // The bands per stop are [0, 0.15) first, (0.3, 0.35) second, (0.6, 0.7) third and (0.8,
        // 1] fourth; values between bands change nothing.
        string ScrollPath = "Characters/Holder/ScrollRect/Scrollbar";                                                                                                   // scroll bar klik
        Scrollbar scroll = GameObject.Find(ScrollPath).GetComponent<Scrollbar>();                                                                       // vratimo vrijednost slidera prije klika



        float v = scroll.value;

        GameObject[] images = new GameObject[brojLikova];                                                                                                        // slike 
        for (int i = 0; i < brojLikova; i++)
        {
            string Lik = "Characters/Holder/ScrollRect/Holder/Image" + (i + 1).ToString();
            images[i] = GameObject.Find(Lik);
        }

        // The canIntroduce flags let each stop fire once until a neighbouring stop is reached, so
        // its dot change and voice stops do not repeat every frame while the value sits in a band.
        // canIntroduce2 starts true, which covers the first move from the start stop.
        if (!startingSlider)
        {

        // IF uslovi za pozicije likova 
        if (v >= 0 && v < 0.15 && canIntroduce1)
        {
            // For example, sliding from the second stop back to 0 stops the second voice, starts
            // the first introduction and re-arms the second stop.
            soundHome.StopIntroduceCharacter2();
            StartCoroutine(IntroduceDinah());

            
            canIntroduce1 = false;
            canIntroduce2 = true;

                for (int i = 0; i < 4; i++)
                {
                    if (i == 0)
                    {
                        kruzici[i].SetActive(true);
                    }
                    else
                    {
                        kruzici[i].SetActive(false);
                    }

                }

        }
        else if (v > 0.3 && v < 0.35 && canIntroduce2)
        {
            // Reaching the second stop silences both neighbours and arms them, so moving on in
            // either direction triggers again.
            soundHome.StopIntroduceCharacter3();
            soundHome.StopIntroduceCharacter1();
            StartCoroutine(IntroduceAria());

            
            canIntroduce2 = false;
            canIntroduce1 = true;
            canIntroduce3 = true;

                for (int i = 0; i < 4; i++)
                {
                    if (i == 1)
                    {
                        kruzici[i].SetActive(true);
                    }
                    else
                    {
                        kruzici[i].SetActive(false);
                    }

                }
        }
        else if (v > 0.6 && v < 0.7 && canIntroduce3)
        {
            // The third stop likewise silences and re-arms the second and fourth stops.
            soundHome.StopIntroduceCharacter2();
			soundHome.StopIntroduceCharacter4();
            StartCoroutine(IntroducePhilip());

            canIntroduce3 = false;
            canIntroduce2 = true;
            canIntroduce4 = true;

                for (int i = 0; i < 4; i++)
                {
                    if (i == 2)
                    {
                        kruzici[i].SetActive(true);
                    }
                    else
                    {
                        kruzici[i].SetActive(false);
                    }

                }
        }
        else if (v > 0.8 && v <= 1 && canIntroduce4)
        {
			// The last stop has one neighbour, so only canIntroduce3 is re-armed.
			soundHome.StopIntroduceCharacter3();
            StartCoroutine(IntroduceCharacter4());

            canIntroduce4 = false;
            canIntroduce3 = true;

                for (int i = 0; i < 4; i++)
                {
                    if (i == 3)
                    {
                        kruzici[i].SetActive(true);
                    }
                    else
                    {
                        kruzici[i].SetActive(false);
                    }

                }
            }
        }

    }

    // ====================================  music controll

    public void MusicControl()
    {
        // kontrola zvuka
        int vz;
        int zvukTmp;
        // Toggles the stored music setting: a stored 0, or no key at all, turns music on and
        // writes 1, and anything else turns it off and writes 0. Music is switched by activating
        // or deactivating homeSound, not by volume.
        if (PlayerPrefs.HasKey("zvuk"))
        {
            zvukTmp = PlayerPrefs.GetInt("zvuk");
        }
        else
        {
            zvukTmp = 0;
        }
        if (zvukTmp == 0)
        {
            musicTest = true;
        }
        else
        {
            musicTest = false;
        }

        if (musicTest)
        {
            musicON.SetActive(true);
            musicOFF.SetActive(false);
            homeSound.SetActive(true);
            vz = 1;
        }
        else
        {
            musicOFF.SetActive(true);
            musicON.SetActive(false);
            homeSound.SetActive(false);
            vz = 0;
        }


        // Writing the new value back is what makes the next call toggle the other way.
        PlayerPrefs.SetInt("zvuk", vz);

    }

    public void SoundControl()
    {
        //  if there is a key
        int vzv;
        // Same toggle for voices, stored under sound; instead of deactivating objects, it sets
        // prica1 to prica4 to volume 0.9 or 0, matching Awake.
        int soundTmp;

        if (PlayerPrefs.HasKey("sound"))
        {
            // get key
            soundTmp = PlayerPrefs.GetInt("sound");
        }
        else
        {
            // A missing key counts as off, so this first press turns sound on.
            soundTmp = 0;
        }

        // if soundTmp getting true
        if (soundTmp == 0)
        {
            // sound test
            soundTest = true;

        }
        else
        {
            // !sound test
            soundTest = false;
        }

        // if its true
        if (soundTest)
        {
            // on sound
            soundON.SetActive(true);
            // off sound
            soundOFF.SetActive(false);
            // set var for true
            vzv = 1;

            prica1.volume = 0.9f;
            prica2.volume = 0.9f;
            prica3.volume = 0.9f;
            prica4.volume = 0.9f;
        }
        // else 
        else
        {
            // off sound
            soundON.SetActive(false);
            // on sound
            soundOFF.SetActive(true);
            // set var for false
            vzv = 0;

            prica1.volume = 0;
            prica2.volume = 0;
            prica3.volume = 0;
            prica4.volume = 0;
        }

        // sacuvaj kljuc
        PlayerPrefs.SetInt("sound", vzv);

    }

}
