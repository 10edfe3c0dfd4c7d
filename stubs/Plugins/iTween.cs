// Stand-in for the iTween tweening library: MoveTo, RotateTo, ScaleTo, ColorTo, FadeTo and FadeFrom really move their
// values over the given time (keys in any case; ignoretimescale runs on real time). A new tween of the same kind on an
// object replaces the one running there.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these two ease curves exist here, where iTween offers many more.
	/// </summary>
	public enum EaseType { easeOutExpo, easeOutElastic }

	enum Kind { Move, Rotate, Scale, Color }

	Kind kind;
	Hashtable args;
	bool local, realTime, started;
	float time, delay, elapsed;
	EaseType ease;
	Vector3 from, to;
	Color colorFrom, colorTo;

	public static Hashtable Hash(params object[] pairs)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) table[((string)pairs[i]).ToLowerInvariant()] = pairs[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, false); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args, false); }
	/// <summary>Fades the alpha to "amount".</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, Alpha(args), false); }
	/// <summary>Fades the alpha from "amount" back to what it is now.</summary>
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, Kind.Color, Alpha(args), true); }

	static Hashtable Alpha(Hashtable args)
	{
		var copy = new Hashtable();
		foreach (DictionaryEntry e in args) copy[((string)e.Key).ToLowerInvariant()] = e.Value;
		copy["a"] = copy["amount"];
		return copy;
	}

	static void Launch(GameObject target, Kind kind, Hashtable args, bool reverse)
	{
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.kind == kind) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable();
		foreach (DictionaryEntry e in args) tween.args[((string)e.Key).ToLowerInvariant()] = e.Value;
		tween.local = Flag(tween.args, "islocal");
		tween.realTime = Flag(tween.args, "ignoretimescale");
		tween.time = Number(tween.args, "time", 1f);
		tween.delay = Number(tween.args, "delay", 0f);
		tween.ease = tween.args.ContainsKey("easetype") ? (EaseType)tween.args["easetype"] : EaseType.easeOutExpo;
		tween.reverse = reverse;
	}

	bool reverse;

	static bool Flag(Hashtable args, string key) { return args.ContainsKey(key) && (bool)args[key]; }
	static float Number(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	Vector3 Current()
	{
		switch (kind)
		{
			case Kind.Move: return local ? transform.localPosition : transform.position;
			case Kind.Rotate: return local ? transform.localEulerAngles : transform.eulerAngles;
			default: return transform.localScale;
		}
	}

	void Begin()
	{
		started = true;
		if (kind == Kind.Color)
		{
			colorFrom = colorTo = renderer != null ? renderer.material.color : Color.white;
			if (args.ContainsKey("color")) colorTo = (Color)args["color"];
			colorTo = new Color(Number(args, "r", colorTo.r), Number(args, "g", colorTo.g), Number(args, "b", colorTo.b), Number(args, "a", colorTo.a));
			if (reverse) { Color c = colorFrom; colorFrom = colorTo; colorTo = c; }
			return;
		}
		from = to = Current();
		string whole = kind == Kind.Move ? "position" : kind == Kind.Rotate ? "rotation" : "scale";
		if (args.ContainsKey(whole)) to = args[whole] is Transform ? Whole((Transform)args[whole]) : (Vector3)args[whole];
		to = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
		if (kind == Kind.Rotate)
			for (int i = 0; i < 3; i++) to[i] = from[i] + Mathf.DeltaAngle(from[i], to[i]);
	}

	Vector3 Whole(Transform t)
	{
		return kind == Kind.Move ? t.position : kind == Kind.Rotate ? t.eulerAngles : t.localScale;
	}

	void Update()
	{
		float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f) { delay -= dt; return; }
		if (!started) Begin();
		elapsed += dt;
		float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		Apply(Ease(t));
		// The tween simply ends here: oncomplete and the other callbacks are never sent and
		// looptype is ignored in this stub, whereas iTween sends them and can loop.
		if (t >= 1f) Destroy(this);
	}

	float Ease(float t)
	{
		if (t >= 1f) return 1f;
		if (ease == EaseType.easeOutElastic)
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
		return 1f - Mathf.Pow(2f, -10f * t);
	}

	void Apply(float e)
	{
		if (kind == Kind.Color)
		{
			// Only the renderer's material colour changes here; iTween also tints lights, GUI
			// textures and GUI text.
			if (renderer != null) renderer.material.color = Color.Lerp(colorFrom, colorTo, e);
			return;
		}
		Vector3 v = from + (to - from) * e;
		switch (kind)
		{
			case Kind.Move: if (local) transform.localPosition = v; else transform.position = v; break;
			case Kind.Rotate: if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
			default: transform.localScale = v; break;
		}
	}
}
