/*
 * At start, moves each listed particle system's renderer onto the "text" sorting layer.
 */
using UnityEngine;

public class Efekti : MonoBehaviour {

	
	public ParticleSystem[] efekti;

	void Start () {
	
		foreach (ParticleSystem ps in efekti) {

			ps.GetComponent<Renderer>().sortingLayerName = "text";
		}

	}
	 
}
