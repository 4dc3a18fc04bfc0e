/*
 * On enable, freezes the selected character's animations and hides the UI, then captures a
 * numbered PNG into a folder under persistentDataPath. When the file appears, the watermark is
 * stamped into it and the result is shown scaled on a dialog plane inside a frame. Update counts a
 * tap only when press and release raycast onto the same object, then routes share, wallpaper and
 * gallery requests by SendMessage with masterPath. Reset restores the prior scene state and
 * deactivates this object, so the next enable takes a new photo.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

public class ZadnjiEkran : MonoBehaviour
{
	public GameObject	buttonKomunikacija;
	public GameObject[] characters;
	public GameObject	Glavna, Komunikacija, Dugmici;
	public GameObject	BtnHolder;
	public Voice sounds;

	private GameObject	mainCharacter;

	public GameObject	Zatamni, zatamniGlavni;
	
	private GameObject	KameraSlika;

	private string		putanja 		= string.Empty;
	private string		rez				= string.Empty;
	/// <summary>
	/// Seconds until the next more-games button highlight; it starts at 2, and Update resets it to
	/// 10 after each start.
	/// </summary>
	private float		timer 			= 2f;

	/// <summary>
	/// Number of the current photo; Slikaj picks it, and CombineTexture reuses it to write back to
	/// the same file.
	/// </summary>
	private int			brojka;
		
	private string 		folderName 		= "/Travel Dress Up Games";
	/// <summary>
	/// Path of the watermarked image, empty until CombineTexture writes one; ShowPicture and the
	/// share actions read it.
	/// </summary>
	private string 		masterPath 		= string.Empty;

	private byte[] 		screenshot;

	public GameObject	ram;
	public GameObject	buttonsCategories;
	public GameObject	menuSlike;
	private Animation[]	anim;
	public GameObject	loading;
	public GameObject	loadingImage;
	public GameObject	moreGames;
	public GameObject	dialog;
	public GameObject	moreGamesDugmeZadnji;

	public Texture2D	watermark;
	public Texture2D watermarkUnity;

	private void OnPause()
	{
	}

	/// <summary>
	/// Uses the same ordered aspect thresholds as the splash screen, then shows the banner five
	/// seconds later.
	/// </summary>
	private void Start()
	{
		float aspect = Camera.main.aspect;
		if(aspect > 0.63)
		{
			loadingImage.transform.localScale = new Vector3(1.75f , 1.75f, 1f);
		}
		if(aspect > 0.70)
		{
			loadingImage.transform.localScale = new Vector3(1.95f , 1.95f, 1f);
		}
		if(aspect<0.60)
		{
			loadingImage.transform.localScale = new Vector3(1.47f , 1.47f, 1f);
		}
		StartCoroutine (SacekajMalo ());
	}

	/// <summary>
	/// ButtonManager.redBrojLika must be a valid index into characters. The animations are disabled
	/// so the capture shows a still pose. If the folder cannot be created, no capture starts.
	/// </summary>
	private void OnEnable()
	{	
		mainCharacter  =  characters[ButtonManager.redBrojLika];
		anim = mainCharacter.GetComponentsInChildren<Animation>();
		foreach (var a in anim) {
			a.GetComponent<Animation>().enabled=false;
		}

		if(!Directory.Exists(Application.persistentDataPath + folderName))
		{	
			try{
				Directory.CreateDirectory(Application.persistentDataPath + folderName);
			}
			catch (Exception)
			{
				Debug.Log("Nema dovoljno mesta na uredjaju.");
				return;
			}
		}
		StartCoroutine(Slikaj());
	}
	
	//More Game
	private IEnumerator SacekajMalo()
	{
		yield return new WaitForSeconds(5f);
		Adtools_3.ShowBanner();
		
	}
	/// <summary>
	/// Runs particles for 3 s, plays the holder child's animation, then stops the particles 2 s
	/// later; Update starts this every 10 s, so runs finish before the next begins.
	/// </summary>
	private IEnumerator AktivirajMoreGameDugmeZadnji()
	{
		
		moreGamesDugmeZadnji.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(3f);
		
		//animacija dugmeta
		moreGamesDugmeZadnji.transform.Find("holder").GetComponent<Animation>().Play();
		yield return new WaitForSeconds(2f);
		moreGamesDugmeZadnji.GetComponent<ParticleSystem>().Stop();
		
	}
	
	
	private IEnumerator Slikaj()
	{
		// Buttons and overlays are moved or hidden first so they stay out of the capture.
		Dugmici.transform.localPosition = new Vector3(0,0,-20);

		buttonsCategories.SetActive(false);

		BtnHolder.SetActive(false);
		Zatamni.SetActive(false);

		// Starts one past the stored number and skips numbers whose file exists, e.g. stored 4
		// with Photo05.png present gives Photo06.png.
		if(PlayerPrefs.HasKey("brojka"))
			brojka = PlayerPrefs.GetInt("brojka");
		else
			brojka = 0;

		brojka ++;

		while(File.Exists(Application.persistentDataPath + folderName + "/Photo0" + brojka.ToString()+".png")  ){
			brojka++;
		}
			
		sounds.PlaySoundKamera();
		PlayerPrefs.SetInt("brojka", brojka);
		putanja = Application.persistentDataPath + folderName + "/Photo0" + brojka.ToString()+".png";
		yield return new WaitForFixedUpdate();
		Resources.UnloadUnusedAssets();
		try{


			if(Screen.width <800)
			{
				try{
					// The name here omits persistentDataPath; on mobile platforms Unity resolves a
					// relative screenshot name against persistentDataPath, which is where putanja
					// looks.
					ScreenCapture.CaptureScreenshot(folderName + "/Photo0" + brojka.ToString()+".png",1);
				}
				catch {
					
					Debug.Log("Nije kreirao screenshot");
				}

			}
			else
			{
				try{
					ScreenCapture.CaptureScreenshot(folderName + "/Photo0" + brojka.ToString()+".png",1);
				}
				catch {
					Debug.Log("Nije kreirao screenshot");
				}
			}
		}
		catch {
			
 			Debug.Log("Nije kreirao screenshot");
		}

		// The screenshot is written after the frame renders, so the coroutine polls every two
		// frames and waits here until the file exists.
		while(!File.Exists(putanja))
		{
			Debug.Log("Petlja");
			yield return null;
			yield return null;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		
		// Hides the character and resets its transform; Reset later moves it back to
		// ButtonManager.dressUpPos.
		if(mainCharacter !=null)
		{
			mainCharacter.SetActive(false);
			mainCharacter.transform.position = new Vector3(0,0,0);
			mainCharacter.transform.localScale = new Vector3(1,1,1);
			mainCharacter.transform.rotation = Quaternion.Euler(0,0,0);
		}
		
		KameraSlika = GameObject.Find("SlikaKamera");
		if(KameraSlika !=null)
		{	KameraSlika.SetActive(false);
		}

		Debug.Log("Ugasio kameru i zatamni");
		
		loading.SetActive(true);

		yield return new WaitForSeconds(0.5f);

		ShowPicture();
	}

	/// <summary>
	/// Activates the first child, builds the watermarked copy through Skaliranje, then loads that
	/// copy back from masterPath for display.
	/// </summary>
	private void ShowPicture()
	{
		this.transform.GetChild(0).gameObject.SetActive(true);
		GameObject dialogPlane = GameObject.Find ("ZadnjiEkran/Dialog");
		
		Texture2D picExport = null;

		// Screen.width is passed so the watermark is resized to the capture's width.
		Skaliranje(Screen.width, putanja);
		
		
		// If no watermarked file exists, this returns early, so loading stays visible and the
		// buttons stay hidden.
		if(File.Exists(masterPath))
		{	
			byte[] filedata = File.ReadAllBytes(masterPath);
			picExport = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			
			picExport.LoadImage(filedata);
			
			// Dialog height is fixed at 14 and width follows the image, e.g. a 720x1280 shot gives
			// 0.5625 and width 7.875; the frame is 3 wider and 2 taller.
			float aspectRatioImage = (float)picExport.width / picExport.height;
			dialogPlane.transform.localScale = new Vector3(14 * aspectRatioImage, 14, 0.1f);
			ram.transform.localScale = new Vector3(14 * aspectRatioImage + 3 , 16, 0.1f);
			dialogPlane.GetComponent<Renderer>().material.mainTexture = picExport;
		}
		else{ Debug.Log("---> Putanja ne postiji" + masterPath); return;}
		
		
		loading.SetActive(false);
		
		ram.SetActive(true);
		BtnHolder.SetActive(true);
		Zatamni.SetActive(true);
	}

	private void Update()
	{
		timer -= Time.deltaTime;
		if(timer < 0)
		{
			StartCoroutine(AktivirajMoreGameDugmeZadnji());
			timer = 10;
		}
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if(this.gameObject.activeSelf)
				Reset();
		}

		// The press records the hit name and animates it; the action below runs only if release
		// hits the same name.
		if(Input.GetMouseButtonDown(0))
		{
			rez = RaycastFunct(Input.mousePosition);
			if(rez != String.Empty && rez != "Zatamni") AnimateButton(GameObject.Find(rez));
		}
				
		if (Input.GetMouseButtonUp(0))
		{
			// Taps are ignored while AD_tools2.reklamaUToku is true and on the Zatamni overlay.
			if(!AD_tools2.reklamaUToku && rez != String.Empty  && rez != "Zatamni")
			{
				AnimateButton(GameObject.Find(rez));
				string rez1 = RaycastFunct(Input.mousePosition);
				if(rez == rez1)
				{
					if(rez1 == "btnShareFBZE")
					{
						// Each action reports a ButtonClick tag to buttonKomunikacija;
						// Komunikacija receives masterPath under the named message.
						buttonKomunikacija.SendMessage("ButtonClick", "zadnjiekran***btnShareFBZE");
						sounds.PlaySoundKlik();
						Komunikacija.SendMessage("ShareImage", masterPath);
					}
					else if(rez1 == "btnWallpaper")
					{
						buttonKomunikacija.SendMessage("ButtonClick", "zadnjiekran***Wallpaper");
						sounds.PlaySoundKlik();
						Komunikacija.SendMessage("Wallpaper", masterPath);
					}
					else if(rez1 == "btnSaveToGallery")
					{
						buttonKomunikacija.SendMessage("ButtonClick", "zadnjiekran***btnSaveToGallery");
						sounds.PlaySoundKlik();
						Komunikacija.SendMessage("SaveImageToGallery", masterPath);
					}
					else if(rez1 == "btnRestartZE")
					{
						buttonKomunikacija.SendMessage("ButtonClick", "zadnjiekran***btnRestartZE");
						sounds.PlaySoundKlik();
						Reset();
						
					}
					else if(rez1 == "btnHomeZE")
					{
						buttonKomunikacija.SendMessage("ButtonClick", "zadnjiekran***btnHomeZE");
						sounds.PlaySoundKlik();
						Reset();
						
					}
					else if(rez1 == "MoreGamesZE")
					{
						// Shows the moreGames panel and hides dialog; Reset later hides that panel
						// and sets the camera's orthographicSize to 14.
						Debug.Log("MORE GAME PLAYYY");
						Adtools_3.HideBanner();
						buttonKomunikacija.SendMessage("ButtonClick", "zadnjiekran***btnMoreGameZE");
						moreGames.SetActive(true);
						dialog.SetActive(false);
					}
					else if(rez1 == "btnRateZE")
					{
						buttonKomunikacija.SendMessage("ButtonClick", "zadnjiekran***btnRateZE");
						sounds.PlaySoundKlik();
						try {
							Application.OpenURL(GlavnaBiranje.linkRateUs);
						}
						catch {
							
							Debug.LogError("Greska rate us");
						}
					}
					else if(rez1 == "btnShareZE")
					{
						Komunikacija.SendMessage("Share", string.Empty);
						buttonKomunikacija.SendMessage("ButtonClick", "zadnjiekran***btnShareZE");
						sounds.PlaySoundKlik();
					}
				}
			}
			
		}

	}	

	private IEnumerator NaPocetak()
	{
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Only objects whose name contains btn are animated, and they need an Animation holding a
	/// DugmeAnim clip.
	/// </summary>
	private void AnimateButton(GameObject btn)
	{
		if(btn.name.Contains("btn"))
		{
			btn.GetComponent<Animation>()["DugmeAnim"].speed = 1f;
			btn.GetComponent<Animation>().Play("DugmeAnim");
		}
	}

	/// <summary>
	/// Undoes what OnEnable and Slikaj changed: UI layout, character animations, visibility and
	/// position. The object is then deactivated.
	/// </summary>
	private void Reset()
	{
		Debug.Log("Usao u RESET!");
		Glavna.SetActive(true);
		ram.SetActive(false);
		Zatamni.SetActive(false);
		zatamniGlavni.SetActive(false);
		loading.SetActive(false);
		buttonsCategories.SetActive(true);
		Dugmici.transform.localPosition = new Vector3(0,-25,-3);
		foreach (var a in anim) {
			a.GetComponent<Animation>().enabled=true;
		}
		if(mainCharacter !=null)
		{
			mainCharacter.SetActive(true);
		}
		dialog.SetActive(false);
		mainCharacter.transform.localPosition = ButtonManager.dressUpPos;
		mainCharacter.transform.rotation = Quaternion.Euler(0,0,0);

		Resources.UnloadUnusedAssets();
		// Deactivating stops this object's coroutines, while the rest of this method still runs.
		gameObject.SetActive(false);

		if(moreGames.activeSelf)
		{	moreGames.SetActive(false);
			Camera.main.orthographicSize= 14;}

	}
	
	/// <summary>
	/// Casts from the camera through the screen point up to 30 units and returns the hit
	/// transform's name, or an empty string on a miss.
	/// </summary>
	private string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		Ray ray= Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
		if(Physics.Raycast(ray, out hit, 30))
		{
			return hit.transform.name;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Calls TextureScale.Bilinear with newWidth and a height in the watermark's ratio when widths
	/// differ, e.g. 512x128 at width 1080 gives 1080x270, then stamps the photo.
	/// </summary>
	private void Skaliranje(int newWidth, string photoPath)
	{
		float res = (float)watermark.height/watermark.width;
		float newHeight = res * newWidth;
		if(watermark.width != newWidth){
			TextureScale.Bilinear (watermark,newWidth, (int)newHeight);
		}
		Screenshot(photoPath);
	}
	
	private void Screenshot(string photoPath)
	{
		Texture2D screenShot = null;

		byte[] array = File.ReadAllBytes(photoPath);

		// LoadImage replaces the texture's size with the PNG's own dimensions.
		screenShot = new Texture2D(Screen.width,Screen.height, TextureFormat.ARGB32, false);
		screenShot.LoadImage(array);
		screenShot.Apply();		
		CombineTexture (watermark, screenShot);

	}
	
	/// <summary>
	/// The photo's pixel array is indexed with Screen.width and Screen.height, so the capture must
	/// be exactly screen-sized and the watermark no wider or taller. The watermark is centred
	/// horizontally; offsetY cancels the centring, putting its bottom on row 0, e.g. height 1920
	/// and watermark 270 give 960-135-825=0.
	/// </summary>
	private void CombineTexture(Texture2D watermark, Texture2D screen)
	{
		Texture2D newTex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, true);

		int offsetX = 0;
		int offsetY = -((newTex.height - watermark.height) / 2);
		Color[] s = screen.GetPixels();
		Color[] watermarkPixels = watermark.GetPixels();

		Color darken = new Color(0.3f, 0.3f, 0.3f, 1f);
		for (int i = 0; i < watermark.height; i++) {
			for (int j = 0; j < watermark.width; j++) {

				// Watermark pixels with alpha below 1 add 0.3 to each colour channel of the photo
				// pixel; fully opaque ones replace it.
				if(watermarkPixels[j + i*watermark.width].a <1){
					s[newTex.width / 2 - watermark.width / 2 + offsetX + j + newTex.width * (newTex.height / 2 - watermark.height/2 + offsetY + i) ] = darken + s[newTex.width / 2 - watermark.width / 2 + offsetX + j + newTex.width * (newTex.height / 2 - watermark.height/2 + offsetY + i) ];
				}else{
					s[newTex.width / 2 - watermark.width / 2 + offsetX + j + newTex.width * (newTex.height / 2 - watermark.height/2 + offsetY + i) ] = watermarkPixels[j + i*watermark.width ];
				}
			}
		}

		newTex.SetPixels (s);
		newTex.Apply ();

		byte[] bytes = newTex.EncodeToPNG ();

		// Writes over the raw capture at the same Photo0 path, so only the watermarked version
		// remains.
		string path = Application.persistentDataPath + folderName + "/Photo0" + brojka.ToString()+".png";
		File.WriteAllBytes(path, bytes);

		masterPath = path;
	}
}
