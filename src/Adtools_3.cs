/*
 * Passes ad and store requests from the game to the current Android activity. Outside the editor,
 * each static method gets UnityPlayer.currentActivity and calls a named Java method on it, passing
 * a location or an empty string. Results come back through the public IZ_AS_ instance methods,
 * which set shared static flags or forward a message to scene objects. The object keeps itself
 * across scene loads so those methods stay reachable.
 */
using UnityEngine;

using System;

public class Adtools_3: MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Passes lokacija straight to the activity's Eclipse_Reklame method; in the editor nothing
	/// happens.
	/// </summary>
	public static void showInterstitial(string lokacija)
	{
		if(!Application.isEditor)
		{
			using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("Eclipse_Reklame",lokacija);
			}
			
		}
	}
	public static bool imaRewardVideo;
	
	// Da li je video ucitan da bi tad odblokirali dugme
	public static bool DaLiImaVideo()
	{
		Debug.Log ("DaLiImaVideo");
		
		if(!Application.isEditor)
		{
			using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ImaLiVideoReward","");
			}
		}
		Debug.Log("Bool promenljiva za video: "+imaRewardVideo);
		// Returns whatever imaRewardVideo holds after the call. Only IZ_AS_DaLiImaVideo sets it in
		// this class, and it starts false.
		return imaRewardVideo;
	}

	public static bool odgledanVideo;
	public static  bool isBannerLoaded;
	public static bool canShowBanner;
	
	public static void PrikaziRewardVideo()
	{
		if(!Application.isEditor)
		{
			using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ShowRewardVide0","");
			}
			
		}
		// Set to true even in the editor and without any answer from the activity, so it only
		// records that showing was requested.
		odgledanVideo=true;
	}
	
	// ovo u Android kada callback AD sa video podatkom
	// da li je ucitan video
	public void IZ_AS_DaLiImaVideo(string ima)
	{
		
		Debug.Log("IZ_AS_DaLiImaVideo");
		// Only the exact string "ima" sets the flag true; any other value sets it false.
		if(ima.Equals("ima"))
		{
			Debug.Log("Udje li u IZ_AS_DaLiImaVideo then grana");
			imaRewardVideo = true;
			Debug.Log("IZ_AS_DaLiImaVideo u da grani imaVideo: "+imaRewardVideo);
		}else
		{
			Debug.Log("Udje li u IZ_AS_DaLiImaVideo else grana");
			imaRewardVideo = false;
			Debug.Log("IZ_AS_DaLiImaVideo u ne grani imaVideo: "+imaRewardVideo);
			}
		
	
	}
	
	public static bool pozivZaZvezdicu=true;

	public void IZ_AS_OdgledanVideo(string ima)
	{
		Debug.Log("IZ_AS_OdgledanVideo");

		// pozivZaZvezdicu picks which object receives the result. It is reset to true below, so
		// setting it false affects only the next callback.
		if(pozivZaZvezdicu)
		{
			GameObject.Find("Main Camera").SendMessage("OdgledanVideo", ima);
		}else
		{
			GameObject.Find("Skripta").SendMessage("nastaviSaKlikPosleVidea", ima);
		}
		pozivZaZvezdicu=true;
	}
	
	public static void ShowBanner()
	{
		if(!Application.isEditor)
		{
			using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ShowBanner","");
			}
		}
	}
	
	public static void HideBanner()
	{
		
		if(!Application.isEditor)
		{
			using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("HideBanner","");
			}
			
		}
		
	}
	
	public static void moreGames()
	{
		if(!Application.isEditor)
		{
			using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("MoreGames","");
			}
		}
	}
	
	
	
	
	public static void Rate()
	{
		if(!Application.isEditor)
		{
			using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("Rate","");
			}
		}
	}
	
	void OnEnable(){
		DontDestroyOnLoad(gameObject);
	}
	
	
	
}
