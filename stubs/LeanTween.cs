// Replacement for LeanTween, which no registry serves: moveX with an ease and a delay, stepped each
// frame by a LeanTween behaviour on a hidden object kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutExpo }

public class LTDescr
{
	internal GameObject target;
	internal float to, time, delay, from, elapsed;
	internal bool begun;
	LeanTweenType ease;

	public LTDescr setEase(LeanTweenType type)
	{
		ease = type;
		return this;
	}

	public LTDescr setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	// Moves x from where the object stands once the delay is over; true when the tween is done.
	internal bool Step(float dt)
	{
		if (!target)
			return true;
		elapsed += dt;
		if (elapsed < delay)
			return false;
		if (!begun)
		{
			begun = true;
			from = target.transform.position.x;
		}
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		Vector3 p = target.transform.position;
		target.transform.position = new Vector3(from + (to - from) * Ease(t), p.y, p.z);
		return t >= 1;
	}

	float Ease(float t)
	{
		if (ease != LeanTweenType.easeInOutExpo || t <= 0 || t >= 1)
			return t;
		return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveX(GameObject target, float to, float time)
	{
		if (!runner)
		{
			tweens.Clear();
			GameObject holder = new GameObject("~LeanTween");
			runner = holder.AddComponent<LeanTween>();
			DontDestroyOnLoad(holder);
		}
		LTDescr tween = new LTDescr { target = target, to = to, time = time };
		tweens.Add(tween);
		return tween;
	}

	void Update() => tweens.RemoveAll(t => t.Step(Time.deltaTime));
}
