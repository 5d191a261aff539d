using UnityEngine;

public class UI_Move : MonoBehaviour
{
	#region Public Value
	public int MoveType;
	public Vector3 TargetPosition;
	public float MoveTime;
	public iTween.EaseType MoveEaseType;
	public float MoveDelayTime;
	public bool IsLocal;
	public bool IsEffect;
	#endregion
	
	#region Private Value
	private Vector3	StartPosition;
	#endregion
	
	#region Cycle Method
	void Start ()
	{
		// Saved as local position when IsLocal is set, else as world position; used by ReverseMoveTo and Reset.
		StartPosition = IsLocal ? this.transform.localPosition : this.transform.position;
		
		// With IsEffect set, TargetPosition is an offset from the start, e.g. start (2,0,0) plus
		// (0,1,0) moves to (2,1,0).
		if (IsEffect)
		{
			TargetPosition += StartPosition;
		}
		
		MovePosition();
	}
	#endregion
	
	#region Private Method
	private void MovePosition()	// 선택된 방식대로 움직여 준다.
	{
		// A MoveType matching no case starts no tween.
		switch (MoveType)
		{
			case (int)baseValue.MoveType.To:		MoveTo();			break;
			case (int)baseValue.MoveType.PingPong:	MovePingPong();		break;
			case (int)baseValue.MoveType.Loop:		MoveLoop();			break;
			case (int)baseValue.MoveType.From:		MoveFrom();			break;
		}
	}
	#endregion
	
	#region Public Method
	public void MoveFrom()
	{
		iTween.MoveFrom
			(
				this.gameObject, iTween.Hash
				(
					"position",		TargetPosition,
					"time",			MoveTime,
					"islocal",		IsLocal,
					"delay",		MoveDelayTime,
					"easetype",		MoveEaseType
				)
			);
	}
	
	public void MoveTo()	// 목표 위치로 이동
	{
		iTween.MoveTo
			(
				this.gameObject, iTween.Hash
				(
					"position",		TargetPosition,
					"time",			MoveTime,
					"islocal",		IsLocal,
					"delay",		MoveDelayTime,
					"easetype",		MoveEaseType
				)
			);
	}

	public void ReverseMoveTo()
	{
		iTween.MoveTo
			(
				this.gameObject, iTween.Hash
				(
					"position",		StartPosition,
					"time",			MoveTime,
					"islocal",		IsLocal,
					"delay",		MoveDelayTime,
					"easetype",		MoveEaseType
				)
			);
	}
	
	public void MovePingPong()	// 목표 위치로 갔다가 돌아옴.
	{
		iTween.MoveTo
			(
				this.gameObject, iTween.Hash
				(
					"position",		TargetPosition,
					"time",			MoveTime,
					"islocal",		IsLocal,
					"delay",		MoveDelayTime,
					"easetype",		MoveEaseType,
					"looptype",		iTween.LoopType.pingPong
				)
			);
	}
	
	public void MoveLoop()		// 목표 위치로 갔다가 원래 자리로 순간이동 후 반복
	{
		iTween.MoveTo
			(
				this.gameObject, iTween.Hash
				(
					"position",		TargetPosition,
					"time",			MoveTime,
					"islocal",		IsLocal,
					"delay",		MoveDelayTime,
					"easetype",		MoveEaseType,
					"looptype",		iTween.LoopType.loop
				)
			);
	}
	
	public void Reset()		// 초기 위치로 돌아감.
	{
		// The editor also sends Reset when the component is added, before Start has saved a position.
		if (!Application.isPlaying) return;
		if (IsLocal) this.transform.localPosition = StartPosition;
		else this.transform.position = StartPosition;
	}
	#endregion
}
