// Stand-in for iTween: a small tweening engine with the calls, keys, loops and easing curves that
// the scripts use. Keys are matched as spelled, ignoring case; tweens run in scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Real iTween adds itself as a component to the target object and advances in its own Update; this
/// stub keeps plain objects in a static list that only move when Tick is called.
/// </summary>
public class iTween
{
	public enum LoopType { none, loop, pingPong }
	/// <summary>
	/// Only five curves exist here, while iTween's EaseType also has curves such as easeInQuad and
	/// easeInOutExpo.
	/// </summary>
	public enum EaseType { linear, easeOutSine, easeOutBack, easeOutElastic, easeOutBounce }

	static readonly List<iTween> tweens = new List<iTween>();
	GameObject target;
	string kind;
	Hashtable args;
	Vector3 from, to;
	double elapsed, time, delay;
	bool started, dead;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, "rotate", args); }

	static void Add(GameObject target, string kind, Hashtable args)
	{
		if (target == null)
			throw new NullReferenceException("iTween needs a target object");
		tweens.Add(new iTween { target = target, kind = kind, args = args, delay = Number(args, "delay", 0) });
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	bool Local { get { return args["islocal"] is bool b && b; } }

	Vector3 Value
	{
		get
		{
			if (kind == "scale") return target.transform.localScale;
			if (kind == "rotate") return target.transform.eulerAngles;
			return Local ? target.transform.localPosition : target.transform.position;
		}
		set
		{
			if (kind == "scale") target.transform.localScale = value;
			else if (kind == "rotate") target.transform.eulerAngles = value;
			else if (Local) target.transform.localPosition = value;
			else target.transform.position = value;
		}
	}

	// A tween starts after its delay, and then replaces the running one of its kind on its object.
	void Begin()
	{
		started = true;
		foreach (iTween other in tweens)
			if (other != this && other.started && other.target == target && other.kind == kind)
				other.dead = true;
		from = Value;
		to = args["position"] is Vector3 p ? p : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		time = args.ContainsKey("speed") ? (to - from).magnitude / Number(args, "speed", 1) : Number(args, "time", 1);
	}

	internal static void Tick(float deltaTime)
	{
		foreach (iTween t in tweens.ToArray())
		{
			if (t.dead || !t.target)
				t.dead = true;
			else if (t.target.activeInHierarchy)
				t.Advance(deltaTime);
		}
		tweens.RemoveAll(t => t.dead);
	}

	void Advance(float deltaTime)
	{
		elapsed += deltaTime;
		if (elapsed < delay)
			return;
		if (!started)
			Begin();
		double p = time <= 0 ? 1 : (elapsed - delay) / time;
		if (p > 1 - 1e-6)
			p = 1;
		// A tween given no easetype runs linearly in this stub, whereas iTween's default ease is
		// easeOutExpo.
		float e = Ease(args["easetype"] is EaseType ease ? ease : EaseType.linear, p);
		Value = from + (to - from) * e;
		if (p < 1)
			return;
		LoopType loop = args["looptype"] is LoopType l ? l : LoopType.none;
		if (loop == LoopType.none)
		{
			dead = true;
			if (args["oncomplete"] is string method)
				(args["oncompletetarget"] as GameObject ?? target).SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
			return;
		}
		elapsed = Math.Max(delay, elapsed - time);
		if (loop == LoopType.pingPong)
			(from, to) = (to, from);
		else
			Value = from;
	}

	static float Ease(EaseType type, double t)
	{
		switch (type)
		{
			case EaseType.easeOutSine:
				return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeOutBack:
				t -= 1;
				return (float)(t * t * (2.70158 * t + 1.70158) + 1);
			case EaseType.easeOutElastic:
				return t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75) return (float)(7.5625 * t * t);
				if (t < 2 / 2.75) { t -= 1.5 / 2.75; return (float)(7.5625 * t * t + 0.75); }
				if (t < 2.5 / 2.75) { t -= 2.25 / 2.75; return (float)(7.5625 * t * t + 0.9375); }
				t -= 2.625 / 2.75;
				return (float)(7.5625 * t * t + 0.984375);
			default:
				return (float)t;
		}
	}
}
