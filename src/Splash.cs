/*
 * Splash screen that hides the banner and sizes the splash image to the camera aspect. It adds one
 * to the brUlaza launch count in PlayerPrefs, then after two seconds loads the scene named by
 * static NextLevel. NextLevel is set to ScenaMain only when the active scene is named Splash.
 */
using System;
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour 
{

	private void OnEnable(){
		Adtools_3.HideBanner ();
		Debug.Log("Splash");

		GameObject img = GameObject.Find("Splash/image");

		float aspect = Camera.main.aspect;
		// The checks run in order, so 0.72 ends at 1.95, 0.65 at 1.75, and 0.61 leaves the scale
		// unchanged.
		if(aspect > 0.63)
		{
			img.transform.localScale = new Vector3(1.75f , 1.75f, 1f);
		}
		if(aspect > 0.70)
		{
			img.transform.localScale = new Vector3(1.95f , 1.95f, 1f);
		}
		if(aspect<0.60)
		{
			img.transform.localScale = new Vector3(1.47f , 1.47f, 1f);
		}
	}
	private int brUlaza;
		private void Start () 
		{
			
			brUlaza = PlayerPrefs.GetInt("brUlaza",0);
			brUlaza ++;
			PlayerPrefs.SetInt("brUlaza",brUlaza);
			PlayerPrefs.SetString("PrviUlazReklama", "Yes");

			if(Application.loadedLevelName == "Splash")
			{
				NextLevel =  "ScenaMain";
			}
			
			StartCoroutine(LoadScene());
			
		}
	
	
	public static string NextLevel = string.Empty;
	
	private IEnumerator LoadScene()
	{
		
		yield return new WaitForSeconds(2f);
		
		Debug.Log(NextLevel);
		Application.LoadLevel(NextLevel);
	}
	
	public GameObject ucitajSaServera;
	public void Lokalizacija(String jezik)
	{
		PlayerPrefs.SetString("jezik", jezik);
	}
}
