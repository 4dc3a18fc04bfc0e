/*
 * Gives the object a random starting rotation, with each Euler angle multiplied by the matching
 * rotation component, then moves it along its local axis at speed units per second.
 */
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour {

	public bool gravity;
	public float speed = 30;
	public Vector3 axis = Vector3.forward;
	public Vector3 rotation = Vector3.forward;
	Vector3 dir;
	
	void Start()
	{
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
		dir = Vector3.Scale(dir, rotation);
		transform.localEulerAngles = dir;
	}

	void Update()
	{
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
