// Replacement for the iTween tween library, written from the calls in UI_Move and UfoMng. A tween is a
// component on its target that moves, scales or rotates it a little in each Update and removes itself
// when it is done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad }
	public enum LoopType { none, loop, pingPong }
	enum Kind { Move, Scale, Rotate }

	Kind kind;
	Vector3 from, to;
	bool fromSet, isLocal;
	float time = 1f, delay, elapsed;
	EaseType easeType;
	LoopType loopType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, "position", args);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	/// <summary>Puts the object at the given position at once and moves it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Move, "position", args);
		tween.from = tween.to;
		tween.to = tween.Read();
		tween.fromSet = true;
		tween.Apply(tween.from);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, "scale", Hash("scale", scale, "time", time));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, "rotation", args);
	}

	/// <summary>Ends every tween on the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static iTween Launch(GameObject target, Kind kind, string valueKey, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.to = (Vector3)args[valueKey];
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
		if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];
		if (args.Contains("loop") && (bool)args["loop"]) tween.loopType = LoopType.loop;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!fromSet)
		{
			from = Read();
			fromSet = true;
		}
		float p = time > 0f ? (elapsed - delay) / time : 1f;
		if (p >= 1f && loopType != LoopType.none)
		{
			// loop jumps back to the start; pingPong turns round.
			elapsed -= time;
			p -= 1f;
			if (loopType == LoopType.pingPong)
			{
				Vector3 turn = from;
				from = to;
				to = turn;
			}
		}
		if (p >= 1f)
		{
			Apply(to);
			Destroy(this);
			return;
		}
		Apply(Vector3.Lerp(from, to, Ease(p)));
	}

	float Ease(float p)
	{
		switch (easeType)
		{
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return p * (2f - p);
			case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
			default: return p;
		}
	}

	Vector3 Read()
	{
		if (kind == Kind.Scale) return transform.localScale;
		if (kind == Kind.Rotate) return transform.eulerAngles;
		return isLocal ? transform.localPosition : transform.position;
	}

	void Apply(Vector3 v)
	{
		if (kind == Kind.Scale) transform.localScale = v;
		else if (kind == Kind.Rotate) transform.eulerAngles = v;
		else if (isLocal) transform.localPosition = v;
		else transform.position = v;
	}
}
