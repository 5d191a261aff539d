/*
 * Every frame, turns this object's forward axis opposite the main camera's, keeping it parallel to
 * the view.
 */
using UnityEngine;

public class UI_Billboard : MonoBehaviour
{
	#region Private Value
	private Transform Target;
	private Transform myTrans;
	#endregion

	void Awake ()
	{
		myTrans = this.transform;
		Target = Camera.main.transform;
	}

	void Update ()
	{
		myTrans.forward = -Target.forward;
	}
}
