// Stand-in for LeanTween: each tween runs linearly from where the object is, advanced by Engine.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal float time, elapsed;
	internal Action<float> apply;
	internal Action onComplete;

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public static class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.position;
		return Add(time, t => gameObject.transform.position = from + (to - from) * t);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localScale;
		return Add(time, t => gameObject.transform.localScale = from + (to - from) * t);
	}

	// Fades the object's SpriteRenderer.
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
		float from = renderer.color.a;
		return Add(time, t => renderer.color.a = from + (to - from) * t);
	}

	public static LTDescr delayedCall(float delayTime, Action callback) => Add(delayTime, t => { }).setOnComplete(callback);

	static LTDescr Add(float time, Action<float> apply)
	{
		LTDescr tween = new LTDescr { time = time, apply = apply };
		tweens.Add(tween);
		return tween;
	}

	// A time of 0 ends at the next frame; the completion runs once, at the end.
	internal static void Advance(float deltaTime)
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			tween.elapsed += deltaTime;
			float t = tween.time > 0 ? Math.Min(1, tween.elapsed / tween.time) : 1;
			tween.apply(t);
			if (t >= 1 && tweens.Remove(tween))
			{
				tween.onComplete?.Invoke();
			}
		}
	}
}
