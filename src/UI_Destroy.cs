using UnityEngine;

public class UI_Destroy : MonoBehaviour
{
	public float DelayTime;
	
	// Use this for initialization
	void Start ()
	{
		// With DelayTime at 0 the object is removed at the end of this frame.
		Destroy(this.gameObject, DelayTime);
	}
}
