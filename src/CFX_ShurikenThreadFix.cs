/*
 * Holds every child particle system silent at Awake, then one frame later re-enables emission and
 * replays each one along with its children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {

	private ParticleSystem[] systems;

	void Awake(){
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in systems){
			ps.enableEmission = false;
		}
		
		StartCoroutine("WaitFrame");
		
	}
	
	IEnumerator WaitFrame(){
		yield return null;
		foreach (ParticleSystem ps in systems){
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
	
}
