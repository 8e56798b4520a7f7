// Small working replacement for the iTween tween library, written from its calls in src/. Each call
// adds a tween to the object, which runs with the object's frames (none while it is inactive).
// Keys are case-insensitive; unknown keys are ignored; a finished tween leaves the value exactly at
// its end. Tweens of different types on one object run side by side; a tween that begins running
// ends the running ones of its type and method, or is dropped if one has exactly its arguments.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInBack }

	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate }

	Kind kind;
	bool local, add, fromFixed;
	float time = 1f, delay, elapsed;
	EaseType ease;
	LoopType loop;
	readonly bool[] axes = new bool[3];
	Vector3 amount, from, end;
	bool configured, begun;
	Hashtable args;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, false, false);
	public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, true, false);
	public static void MoveAdd(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, false, true);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, false, false);
	public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, true, false);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate, false, false);

	static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	static void Launch(GameObject target, Hashtable args, Kind kind, bool isFrom, bool add)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.add = add;
		tween.local = args["islocal"] is bool b && b;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
		tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
		var rotation = args["rotation"] is Vector3 r ? r : Vector3.zero;
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
		{
			tween.axes[i] = args.ContainsKey(names[i]) || args.ContainsKey("rotation");
			tween.amount[i] = Number(args, names[i], rotation[i]);
		}
		if (isFrom)
		{
			tween.end = tween.Value;
			tween.from = tween.Target(tween.end);
			tween.Value = tween.from;
			tween.fromFixed = true;
		}
		tween.args = args;
		tween.configured = true;
	}

	Vector3 Value
	{
		get => kind == Kind.Scale ? transform.localScale
			: kind == Kind.Rotate ? transform.eulerAngles
			: local ? transform.localPosition : transform.position;
		set
		{
			if (kind == Kind.Scale)
				transform.localScale = value;
			else if (kind == Kind.Rotate)
				transform.eulerAngles = value;
			else if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	Vector3 Target(Vector3 start)
	{
		var target = start;
		for (int i = 0; i < 3; i++)
			if (axes[i])
				target[i] = add ? start[i] + amount[i] : amount[i];
		return target;
	}

	float Eased(float p)
	{
		if (ease == EaseType.spring)
			return (float)(1 - Math.Pow(1 - p, 3) * Math.Cos(p * Math.PI * 3.5));
		if (ease == EaseType.easeInBack)
			return p * p * (2.70158f * p - 1.70158f);
		return p;
	}

	void Update()
	{
		if (!configured)
		{
			// A copy made by Instantiate carries no tween.
			Destroy(this);
			return;
		}
		if ((delay -= Time.deltaTime) > 0f)
			return;
		if (!begun)
		{
			begun = true;
			var running = gameObject.components.OfType<iTween>().Where(t => t != this && t.begun && t.configured && t.kind == kind && t.add == add).ToArray();
			bool repeated = running.Any(t => t.args.Count == args.Count && args.Keys.Cast<object>().All(k => Equals(t.args[k], args[k])));
			foreach (var tween in repeated ? new[] { this } : running)
			{
				tween.configured = false;
				Destroy(tween);
			}
			if (!configured)
				return;
			if (!fromFixed)
			{
				from = Value;
				end = Target(from);
			}
		}
		elapsed += Time.deltaTime;
		bool finished = elapsed >= time;
		float p = finished ? 1f : Eased(elapsed / time);
		var v = Value;
		for (int i = 0; i < 3; i++)
			if (axes[i])
				v[i] = finished ? end[i] : from[i] + Difference(from[i], end[i]) * p;
		Value = v;
		if (!finished)
			return;
		if (loop == LoopType.none)
		{
			configured = false;
			Destroy(this);
		}
		else
		{
			elapsed = 0f;
			if (loop == LoopType.pingPong)
				(from, end) = (end, from);
			else
				Value = from;
		}
	}

	// Rotations take the shorter way round.
	float Difference(float a, float b)
	{
		float d = b - a;
		if (kind == Kind.Rotate)
			d = ((d % 360f) + 540f) % 360f - 180f;
		return d;
	}
}
