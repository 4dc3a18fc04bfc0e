/*
 * Receives string calls and passes them on. Image and sharing actions go to same-purpose methods
 * on the current Android activity, an image path goes to UcitavanjeGame, and purchase results go
 * to Glavni as unlock messages. Each native call is skipped in the editor, so these methods only
 * log there.
 */
using UnityEngine;

public class Komunikacija : MonoBehaviour{
	
		
	 /// <summary>
	 /// Receives the unlock messages from Kupljen1..3 and OtkljucajSve; SendMessage reaches any
	 /// component on it with a matching method.
	 /// </summary>
	 public GameObject Glavni;
	 
     public GameObject KontroloriOS;
     /// <summary>
     /// Receives the image path forwarded by PutanjaSlike.
     /// </summary>
     public GameObject UcitavanjeGame;	

	public void Reklame(){
			
			
		
	}

	public void DrugeReklame(){}
	
	public void Oceni(){}
	
	public void UgasiReklame(){}
	
	public void MoreApps(){}
	
	public void Facebook(string putanja){}
  
    /// <summary>
    /// On a device it always stores the same fixed key under "jezik" in PlayerPrefs; in the editor
    /// the stored value is left as it was.
    /// </summary>
    public void GetLanguage()
    {
       
        if (!Application.isEditor)
        {
            string jezik = "local_en";
            PlayerPrefs.SetString("jezik", jezik);
        }
    }

    /// <summary>
    /// Each bridge method fetches the activity anew and disposes both Java handles through using.
    /// </summary>
    public void Wallpaper(string putanja)
    {
        Debug.Log("Wallpaper");
        if (!Application.isEditor)
        {
          
            using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("Wallpaper",putanja);
                }
            }
        }
    }

    /// <summary>
    /// The Java method called here is named SharePhoto, not ShareImage.
    /// </summary>
    public void ShareImage(string putanja)
    {
        Debug.Log("ShareImage");
        if (!Application.isEditor)
        {
            using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("SharePhoto",putanja);
                }
            }
        }
    }
    public void SaveImageToGallery(string putanja)
    {
        Debug.Log("Save image to gallery");
        if (!Application.isEditor)
        {
            using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("SaveToGallery",putanja);
                }
            }
        }

    }
	
	  public void SaveToSD(string putanja){}
    public void Share(string putanja)
    {
        if (!Application.isEditor)
        {
            using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("Share", putanja);
                }
            }
        }
    }
	
	
    public void UcitajSliku()
    {

        Debug.Log("UcitajSliku");
        if (!Application.isEditor)
        {
            using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("pickImage");
                }
            }
        }
    }

   public  void FaceLike(string Dogadjaj) {
	   
	   
	Debug.Log("FaceLike");
		
        if (!Application.isEditor)
        {
            using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("FaceLike",Dogadjaj);
                }
            }
        }
    }
		
	
   
	  public void KupiSve(){	}
	  public void KupiMecku2(){}
	  public void KupiMecku3(){}
	  public void KupiMecku4(){}
	
	  /// <summary>
	  /// Forwards the path unchanged as SlikaPutanja_novo; with SendMessage's default option Unity
	  /// logs an error if no component on UcitavanjeGame has that method.
	  /// </summary>
	  public void PutanjaSlike(string path){
		 Debug.Log("*****"+path);
		 
		 UcitavanjeGame.SendMessage("SlikaPutanja_novo",path);
	 }
	
	
	  /// <summary>
	  /// The argument from the native side is ignored. Kupljen1..3 are the three locked characters,
	  /// which GlavnaBiranje unlocks with Kupljen2..4.
	  /// </summary>
	  public void Kupljen1(string pom){
				
				Glavni.SendMessage("Kupljen2");
			

			}

	  /// <summary>
	  /// Same shift as Kupljen1: index n here unlocks n + 1 on Glavni.
	  /// </summary>
	  public void Kupljen2(string pom){
				
				Glavni.SendMessage("Kupljen3");
			

			}

	  public void Kupljen3(string pom){
				
				Glavni.SendMessage("Kupljen4");
			

			}
		
		
	 /// <summary>
	 /// Passes the unlock-all request on under the same message name.
	 /// </summary>
	 public void OtkljucajSve(string pom){
				
				Glavni.SendMessage("OtkljucajSve");
			

			}
	

}
