/*
 * At start, puts the assigned object's renderer on the "text" sorting layer.
 */
using UnityEngine;

public class ForsirajIspred : MonoBehaviour {

  	public GameObject obj; 
 
	void Start () { 
		obj.GetComponent<Renderer>().sortingLayerName = "text";
	}
  
 
}
