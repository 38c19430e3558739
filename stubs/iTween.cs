// Stand-in for iTween: ScaleTo tweens the scale the way TweenScale.Begin does.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	// Reads "x", "y", "z" (missing ones keep the current scale) and "time"; other keys are ignored.
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 s = target.transform.localScale;
		TweenScale.Begin(target, Get(args, "time", 1), new Vector3(Get(args, "x", s.x), Get(args, "y", s.y), Get(args, "z", s.z)));
	}

	static float Get(Hashtable args, string key, float value)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
	}
}
