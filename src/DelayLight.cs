/*
 * Sets the assigned light's intensity to zero delay seconds after Start.
 */
using UnityEngine;

public class DelayLight : MonoBehaviour {

	public Light pointLight;
	public float delay = 0.0f;

	// Use this for initialization
	void Start () {
		Invoke ("OffLight", delay);
	}

	void OffLight(){
		pointLight.intensity = 0.0f;
	}
}
