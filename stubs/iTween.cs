// Stand-in for the tween library iTween, which no registry serves: a small working replacement with the calls the scripts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs tweens of scale, position, rotation and material alpha. Each call records the object's
/// current value and the target, and replaces any running tween of the same kind on that object.
/// Step adds the time passed, eases toward the target, and sets the exact target at the end. A time
/// of zero or less applies the target at once. Only three ease curves exist, unlike the full
/// library.
/// </summary>
public class iTween
{
	public enum EaseType { linear, easeOutCubic, easeOutExpo }

	public static class Defaults
	{
		public static EaseType easeType = EaseType.easeOutExpo;
	}

	internal enum Kind { Scale, Move, Rotate, Fade }

	internal class Tween
	{
		public GameObject target;
		public Kind kind;
		public float time, elapsed;
		public EaseType ease;
		public Vector3 from, to;
		public Quaternion fromRotation, toRotation;
	}

	internal static readonly List<Tween> running = new List<Tween>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Begin(target, Kind.Scale, scale, time); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { Begin(target, Kind.Move, position, time); }
	public static void RotateTo(GameObject target, Hashtable args) { Begin(target, Kind.Rotate, (Vector3)args["rotation"], Convert.ToSingle(args["time"])); }
	public static void FadeTo(GameObject target, Hashtable args) { Begin(target, Kind.Fade, new Vector3(Convert.ToSingle(args["alpha"]), 0f, 0f), Convert.ToSingle(args["time"])); }

	static void Begin(GameObject target, Kind kind, Vector3 to, float time)
	{
		running.RemoveAll(t => t.target == target && t.kind == kind);
		Tween tween = new Tween { target = target, kind = kind, time = time, ease = Defaults.easeType, to = to, toRotation = Quaternion.Euler(to) };
		Transform tr = target.transform;
		tween.from = kind == Kind.Scale ? tr.localScale : kind == Kind.Move ? tr.position : new Vector3(Alpha(target), 0f, 0f);
		tween.fromRotation = tr.rotation;
		if (time <= 0f) Apply(tween, 1f);
		else running.Add(tween);
	}

	static float Alpha(GameObject target) => Renderers(target).Select(r => r.material?.color.a).FirstOrDefault(a => a != null) ?? 1f;

	static IEnumerable<Renderer> Renderers(GameObject go)
	{
		foreach (Renderer r in go.components.OfType<Renderer>()) yield return r;
		foreach (Transform child in go.transform)
			foreach (Renderer r in Renderers(child.gameObject)) yield return r;
	}

	static float Ease(EaseType ease, float t) => ease == EaseType.easeOutCubic ? 1f - (1f - t) * (1f - t) * (1f - t)
		: ease == EaseType.easeOutExpo ? (t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t)) : t;

	static void Apply(Tween tween, float t)
	{
		float e = t >= 1f ? 1f : Ease(tween.ease, t);
		Vector3 v = t >= 1f ? tween.to : tween.from + (tween.to - tween.from) * e;
		Transform tr = tween.target.transform;
		switch (tween.kind)
		{
			case Kind.Scale: tr.localScale = v; break;
			case Kind.Move: tr.position = v; break;
			case Kind.Rotate: tr.rotation = Quaternion.Lerp(tween.fromRotation, tween.toRotation, e); break;
			case Kind.Fade:
				foreach (Renderer r in Renderers(tween.target))
					if (r.material != null) r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, v.x);
				break;
		}
	}

	/// <summary>Advances every tween by the frame's scaled time; at the end the exact target is set.</summary>
	internal static void Step(float dt)
	{
		foreach (Tween tween in running.ToArray())
		{
			if (tween.target == null) { running.Remove(tween); continue; }
			tween.elapsed += dt;
			Apply(tween, tween.elapsed / tween.time);
			if (tween.elapsed >= tween.time) running.Remove(tween);
		}
	}
}
