using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;
	void OnEnable()
	{
		// Systems are gathered once here. Children added before the next frame are not restarted.
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (var sys in systems)
		{
			sys.enableEmission = false;
		}
		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame()
	{
		//Wait one frame for the detached thread to update, it will be paused until ParticleSystem.Simuate or ParticleSystem.Play is called, do not change to WaitForEndOfFrame.
		yield return null;
		foreach (var sys in systems)
		{
			sys.enableEmission = true;
			// Play(true) also starts child systems.
			sys.Play(true);
		}
    }
}
