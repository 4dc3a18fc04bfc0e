/*
 * Runs the loading screen. On enable it hides the banner and scales the background to the screen
 * aspect. Start then picks the next scene, and a coroutine loads it after two seconds while Update
 * fades the loading text.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour 
{
	public static string NextLevel = string.Empty;
	public GameObject textLoading;
	private float t = 0.0f;
	private float reverseT = 0.0f;

	void OnEnable()
	{
		Adtools_3.HideBanner();
		
		GameObject Pozadina = GameObject.Find("Background/LOADING");
		// The checks run in order, so a later match overrides an earlier one: aspect 0.75 passes
		// the first two tests and ends at 1.95, while 0.5625 gets 1.47. Between 0.6 and 0.63 the
		// scale is left unchanged.
		if(Camera.main.aspect > 0.63)
			Pozadina.transform.localScale = new Vector3(1.75f, 1.75f,1);
		if(Camera.main.aspect > 0.7)
			Pozadina.transform.localScale = new Vector3(1.95f, 1.95f,1);
		if(Camera.main.aspect < 0.6)
			Pozadina.transform.localScale = new Vector3(1.47f, 1.47f,1);
	}
	
	// Use this for initialization
	void Start () 
	{
		// A request for ScenaPlay is used once: loadingScene is reset to ScenaMain, so the next
		// loading screen goes to ScenaMain unless the value is set again.
		if(GlavnaBiranje.loadingScene == "ScenaPlay")
		{
			NextLevel = "ScenaPlay";
			GlavnaBiranje.loadingScene = "ScenaMain";
			
		}
		else
		{
			NextLevel = "ScenaMain";
		}
		StartCoroutine(LoadScene());
	}
	
	void Update () {
		
		Color startColor = new Color(1f, 1f, 1f);
		Color endColor = new Color(1f, 1f,1f);
		
		TextMesh textMesh = textLoading.GetComponent<TextMesh>();
		textMesh.color = Color.Lerp (endColor, startColor, t);
		if(t < 1)
			t += Time.deltaTime/1.2f;
		if(t >= 1){
			textMesh.color = Color.Lerp (startColor, endColor, reverseT);
			if(reverseT < 1)
				reverseT += Time.deltaTime/1.2f;
		}
	}
	
	IEnumerator LoadScene() 
	{
		
		yield return new WaitForSeconds(2);
		Debug.Log("go to " + NextLevel);
		Application.LoadLevel(NextLevel);
	}
}
