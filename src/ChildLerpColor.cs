/*
 * Fades every sprite under this object together; the camera script drives it for clouds and stars.
 */
using UnityEngine;

public class ChildLerpColor : MonoBehaviour {

	public Transform myTrans;
	private SpriteRenderer[] sprites;

	void Start () {
		myTrans = this.gameObject.GetComponent<Transform>();
		sprites = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
	}

	public void SetAlpha(float a){
		for(int i = 0; i < sprites.Length;i ++){
			// Also resets the tint to white, and needs Start to have filled sprites first.
			sprites[i].color = new Color(1f, 1f , 1f , a);		
		}
	}
}
