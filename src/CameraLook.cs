/*
 * Drives the camera each frame after other updates. It shakes the inner camera while a shake timer
 * runs and follows the player horizontally within fixed limits. It fades day clouds and night
 * stars by the shared day time and scrolls three background layers with wrapping parallax.
 * Background music starts from the shared data at Start.
 */
using UnityEngine;

public class CameraLook : MonoBehaviour {

	public Transform player;
	public Transform myTrans;
	public ChildLerpColor[] dayClouds;
	public ChildLerpColor[] nightStars;

  	public float backGroundMoveSpeed = 0.5f;
	public Transform[] backImages;

  	private float dayAlpha = 1f;
	private float backX;
	private float nightAlpha;
	public float zoom = 0.16f;

  	public AudioClip bgm;

	public Camera cam;
 

	private float shakeTime;
	private float randomShakeTime;
	private Vector3 radomShakeposition = Vector3.zero;
	private float shakeSize = 0.1f;

	void Start () {
        SharData.instance.PlayeBgm(bgm);
	}
	
	public void SetZoom(float z){
		// Stored as a tenth of the input, so 1.6 gives 0.16.
		zoom = z * 0.1f;
	}

	public void ShakeCam(float s,float t){
		shakeSize = s;
		// Durations add up, so overlapping shakes last longer, while the latest size replaces the
		// old one.
		shakeTime += t;
	}

	void LateUpdate(){

		//カメラシェイク
		if(shakeTime > 0){
			shakeTime -= Time.deltaTime;
			radomShakeposition = new Vector3(Random.Range(-shakeSize,shakeSize), Random.Range(-shakeSize,shakeSize), 0);
			// Vector3.Lerp clamps its factor, so at typical frame rates deltaTime*100 exceeds 1
			// and the camera jumps straight to each new random offset.
			cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, radomShakeposition, Time.deltaTime * 100);
		}
		else{
			randomShakeTime = 0;
			shakeTime = 0;
			cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, Vector3.zero, Time.deltaTime * 50);
		}

	  	//カメラ追従
	  	float cameraPosY = 0.3f;
	  	// Day means a value below 12: a dayTime of 80 gives 12, which already counts as night.
	  	float timeHour = SharData.instance.dayTime * 0.15f;
	  	float MAX_MOVE_X = 12.3f;

	  	//時間によって空の背景を切り替える
	  	if(timeHour < 12){
		  	dayAlpha = Mathf.Lerp(dayAlpha, 1f, Time.deltaTime);
		  	nightAlpha = Mathf.Lerp(nightAlpha, 0f, Time.deltaTime);
 	  	}
	  	else{
		  	dayAlpha = Mathf.Lerp(dayAlpha, 0f, Time.deltaTime);
		  	nightAlpha = Mathf.Lerp(nightAlpha, 1f, Time.deltaTime);
	  	}

	  	// dayClouds, nightStars and backImages each need at least three entries.
	  	for(int i = 0; i < 3;i ++){
		  	dayClouds[i].SetAlpha(dayAlpha);
		  	nightStars[i].SetAlpha(nightAlpha);
	  	}

		Vector3 pos = myTrans.position;
		pos.x = player.position.x;
		pos.y = cameraPosY;

		if(pos.x > MAX_MOVE_X){
			pos.x = MAX_MOVE_X;
		}
		else if(pos.x < -MAX_MOVE_X){
			pos.x = -MAX_MOVE_X;
		}
		myTrans.position = pos;

	  	//★背景＆雲の移動
	  	float moveX = pos.x - backX;
	 
	  	// A jump of 2 or more units skips scrolling for that frame, so a teleport doesn't fling
	  	// the layers.
	  	if(Mathf.Abs(moveX) < 2){
			for(int i= 0; i < 3;i ++){
			
		  		Vector3 backPos = backImages[i].localPosition;
		  		backPos.x -= moveX * backGroundMoveSpeed;
		  		backPos.y = -cameraPosY;

		  		if(backPos.x >= 6f){
			  		// Wraps the layer by 9 units: 6.4 becomes -2.6, and in the branch below -6.5
			  		// becomes 2.5.
			  		backPos.x = -3f + (backPos.x - 6f);
		  		}
				else if(backPos.x <= -6f){
			  		backPos.x = 3f + (backPos.x + 6f);
		  		}
		  		backImages[i].localPosition = backPos;
	  		}
			
			for(int i= 0; i < 3;i ++){
					
		  		Vector3 cloudPos = dayClouds[i].myTrans.localPosition;
		  		cloudPos.x -= moveX * backGroundMoveSpeed;
				cloudPos.y = -cameraPosY;

		  		if(cloudPos.x >= 6f){
			  		cloudPos.x = -3f + (cloudPos.x - 6f);
		  		}
				else if(cloudPos.x <= -6f){
			  		cloudPos.x = 3f + (cloudPos.x + 6f);
		  		}
		  		dayClouds[i].myTrans.localPosition = cloudPos;
		  	}

		  	for(int i= 0; i < 3;i ++){
					
		  		Vector3 starsPos = nightStars[i].myTrans.localPosition;
		  		starsPos.x -= moveX * backGroundMoveSpeed;
		  		starsPos.y = -cameraPosY;

		  		if(starsPos.x >= 6f){
			  		starsPos.x = -3f + (starsPos.x - 6f);
		  		}
		  		else if(starsPos.x <= -6f){
			  		starsPos.x = 3f + (starsPos.x + 6f);
		  		}
		  		nightStars[i].myTrans.localPosition = starsPos;
		  	}
	  	}
	  
	  	myTrans.position = pos;
	  	// Kept so the next frame can measure how far the camera moved.
	  	backX = pos.x;
	}
}
