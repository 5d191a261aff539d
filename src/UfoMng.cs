/*
 * A flying enemy that roams near the player and, from time to time, pulls up the nearest tool with
 * a light beam. FixedUpdate picks one of three modes: roam, abduct or fly away. During an
 * abduction, CheckTool steps through three phases: approach, beam and pull. Each finished
 * abduction raises count, which makes fleeing more likely and enlarges the item drop when the UFO
 * is hit.
 */
using UnityEngine;

public class UfoMng : EnemyMng {
	private float moveTime;
	private Vector3 directPo;
	/// <summary>
	/// Movement mode: 0 roams, 1 abducts through CheckTool, and 2 flies up and deactivates above y
	/// 1.5.
	/// </summary>
	private int attakTool;
	private Transform attackTrans;
	public Transform lightTrans;
	/// <summary>
	/// Abduction phase: 0 moves over the tool, 1 waits while the beam grows, and 2 pulls the tool
	/// in.
	/// </summary>
	private int attackState;
	private float lightTime;
	private int count;
	public AudioSource childAudio;
	/// <summary>
	/// Clears the modes and count so a reused object starts fresh, and collapses the beam to zero
	/// height; the first roam target is the player's x at y 1.
	/// </summary>
	protected override void OnEnable()
	{
		count = 0;
		attackState = 0;
		attakTool = 0;
		SharData.instance.PlayEffect(grung, 1.0f);
		iTween.Stop(lightTrans.gameObject);
		lightTrans.localScale = new Vector3(0.49f,0,1);
		playerTrans = ObjectInstance.instance.playerObject.transform;
		directPo = playerTrans.position;
		directPo.y = 1;
	}
	protected override void AttackAction()
	{

	}
	private int GetItemKind()
	{
		return Random.Range(1, 5);
	}
	public override void HitAction(int dam, bool playerDam)
	{
		SharData.instance.PlayEffect(hitSound,0.2f);
		Instantiate(dieParticle,bodyTrans.position,Quaternion.identity);
		// The int overload of Range excludes its maximum, so count 2 drops 4 to 9 items and count
		// 0 drops none.
		int dropCount = Random.Range(count * 2,count * 5);
		for(int i = 0; i < dropCount; i++)
		{
			int itemKind = GetItemKind();
			ObjectInstance.instance.CreatSurviveItem(myTrans.position,itemKind);
		}
		ObjectInstance.instance.playerObject.SendMessage("BoomCam",0.05f,SendMessageOptions.DontRequireReceiver);
		iTween.Stop(lightTrans.gameObject);
		gameObject.SetActive(false);
	}

	private void SetAttackEnd()
	{
		childAudio.Stop();
		attackState = 0;
		lightTime = 0;
		attakTool = 0;
		lightTrans.localScale = new Vector3(0.49f,0,1);
	}
	private void CheckTool()
	{
		// This phase moves the UFO on top of FixedUpdate's half-speed step, so it closes in faster
		// while lining up.
		if(attackState == 0)
		{
			if(attackTrans == null)
			{
				SetAttackEnd();
				return;
			}
			if(!attackTrans.gameObject.activeSelf)
			{
				SetAttackEnd();
				return;
			}
			Vector3 pos = myTrans.position;
			directPo.x = attackTrans.position.x;
			directPo.y = 0.7f;

			if(Mathf.Abs(directPo.x - pos.x) < 0.1f)
			{
				attackState = 1;
				Vector3 lightV = lightTrans.localScale;
				// Lerp clamps the height to 0..1, so at y 0.7 the beam stretches to 1.26.
				lightV.y = Mathf.Lerp(0,1.8f,myTrans.position.y);
				iTween.ScaleTo(lightTrans.gameObject,lightV,1);
				lightTime = 0;
			}else
			{
				Vector3 forV = (directPo - pos).normalized;
				pos = pos + forV * runSpeed * Time.deltaTime;
			}
			myTrans.position = pos;
			return;
		}
		if(attackState == 1)
		{
			lightTime += Time.deltaTime;
			if(lightTime >= 1f)
			{
				if(attackTrans == null)
				{
					SetAttackEnd();
					return;
				}
				if(!attackTrans.gameObject.activeSelf)
				{
					SetAttackEnd();
					return;
				}
				attackState = 2;
				lightTime = 0;
				Vector3 lightV = lightTrans.localScale;
				lightV.y = 0;
				iTween.ScaleTo(lightTrans.gameObject,lightV,1);
				iTween.MoveTo(attackTrans.gameObject,myTrans.position,1.0f);
				iTween.RotateTo(attackTrans.gameObject,iTween.Hash("rotation",new Vector3(0,0,180),"time",1,"loop",true));
				// The 1.1 second delay sent to the tool lands just after its one-second move and
				// spin.
				attackTrans.SendMessage("DelayNoEffectDisable",1.1f,SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		if(attackState == 2)
		{
			lightTime += Time.deltaTime;
			if(lightTime >= 1f)
			{
				SetAttackEnd();
				count++;
				// The chance to flee is count/(count+1): 1 in 2 after the first abduction, 2 in 3
				// after the second.
				if(Random.Range(0,count+1) != 0)
				{
					childAudio.Stop();
					attakTool = 2;
				}
			}
		}
	}
	protected override void FixedUpdate()
	{
		Vector3 pos = myTrans.position;
		if(attakTool == 1)
		{
			Vector3 foV = (directPo - pos).normalized;
			pos = pos + foV * runSpeed * Time.deltaTime * 0.5f;
			myTrans.position = pos;
			CheckTool();
			return;
		}
		if(attakTool == 2)
		{
			directPo.y = 2;
			Vector3 foV = (directPo - pos).normalized;
			pos = pos + foV * runSpeed * Time.deltaTime;
			myTrans.position = pos;
			if(pos.y > 1.5f)
				gameObject.SetActive(false);
			return;
		}
		moveTime += Time.deltaTime;
		// A tool search starts only after 3 seconds and below y 1; if no tool is found, the timer
		// restarts.
		if(moveTime > 3f)
		{
			if(myTrans.position.y < 1)
			{
				attackTrans = ObjectInstance.instance.GetClosedTool(myTrans.position.x, 14);
				if(attackTrans != null)
				{
					attakTool = 1;
					childAudio.Play();
				}
				moveTime = 0;
			}
		}
		// On reaching the roam target, picks a new one within 1 of the player's x, at a height of
		// 0.5 to 1.
		if(Vector3.Distance(directPo, pos) < 0.1f)
		{
			directPo = playerTrans.position;
			directPo.y = Random.Range(0.5f,1f);
			directPo.x += Random.Range(-1f,1f);
		}
		Vector3 forV = (directPo - pos).normalized;
		pos = pos + forV * runSpeed * Time.deltaTime;
		myTrans.position = pos;
	}
}
