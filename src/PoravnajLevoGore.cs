/*
 * At start, places this object 25% across and 80% up the camera view, 10 units ahead.
 */
using UnityEngine;

public class PoravnajLevoGore : MonoBehaviour {
	
	void Start () {
		
	transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.25f,0.8f,10f));	
		
	}
}
