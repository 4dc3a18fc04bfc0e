/*
 * Each frame sets the loading TextMesh color by lerping between two colors, first with t and then
 * with reverseT once t reaches 1. Each ramp advances by deltaTime/1.2, so it takes about 1.2
 * seconds.
 */
using UnityEngine;

public class LoadingPhoto : MonoBehaviour {
	private float t = 0.0f;
	public GameObject textLoading;
	private float reverseT = 0.0f;

	
	
	void Start () {

	}
	
	void Update () {
		
		Color startColor = new Color(1f, 1f, 1f);
		Color endColor = new Color(1f, 1f,1f);

		TextMesh textMesh = textLoading.GetComponent<TextMesh>();
		textMesh.color = Color.Lerp (endColor, startColor, t);
		if(t < 1){
			t += Time.deltaTime/1.2f;
		}
		if(t >= 1){
			textMesh.color = Color.Lerp (startColor, endColor, reverseT);
			if(reverseT < 1){
				reverseT += Time.deltaTime/1.2f;
			}
		}
	}
}
