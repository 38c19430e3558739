// Stand-in for NGUI: widgets that hold their values, tweens that run on Update, the click listener,
// NGUITools and Localization (Resources/Localization.txt, `KEY=text` lines).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width, height;
	/// <summary>
	/// Here alpha is its own field, unlike NGUI, where alpha is the color's alpha, so TweenAlpha
	/// and TweenColor do not affect each other in this stub.
	/// </summary>
	public float alpha = 1;
	public int depth;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text;
	public int fontSize;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
	/// <summary>
	/// A plain field here, unlike NGUI, whose slider clamps the value to 0..1 when it is set.
	/// </summary>
	public float value;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style;
	public float duration = 1;
	public float factor;
	float mTime;

	void Update()
	{
		mTime += duration > 0 ? Time.deltaTime / duration : 1;
		if (style == Style.Once && mTime >= 1)
		{
			mTime = 1;
			enabled = false;
		}
		mTime %= style == Style.Loop ? 1 : 2;
		factor = mTime > 1 ? 2 - mTime : mTime;
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float factor);

	// Gets or adds the tween, lets setFromTo set from (the current value) and to, and restarts it as
	// a Once run; duration 0 sets the end value at once.
	protected static T Begin<T>(GameObject go, float duration, Action<T> setFromTo) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null)
			tw = go.AddComponent<T>();
		setFromTo(tw);
		tw.style = Style.Once;
		tw.duration = duration;
		tw.mTime = tw.factor = 0;
		tw.enabled = duration > 0;
		tw.OnUpdate(tw.enabled ? 0 : 1);
		return tw;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void OnUpdate(float f) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		return Begin<TweenAlpha>(go, duration, tw => { tw.from = go.GetComponent<UIWidget>().alpha; tw.to = alpha; });
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale>(go, duration, tw => { tw.from = go.transform.localScale; tw.to = scale; });
	}
}

public class TweenColor : UITweener
{
	public Color from, to;

	protected override void OnUpdate(float f) { GetComponent<UIWidget>().color = Color.Lerp(from, to, f); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		return Begin<TweenColor>(go, duration, tw => { tw.from = go.GetComponent<UIWidget>().color; tw.to = color; });
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		onClick?.Invoke(gameObject);
	}
}

public static class NGUITools
{
	/// <summary>
	/// Sets no layer or rotation, unlike NGUI, which also gives the child its parent's layer and an
	/// identity rotation.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.name = prefab.name;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
				return c;
		}
		return null;
	}
}

public static class Localization
{
	static Dictionary<string, string> words;

	public static string Get(string key)
	{
		if (words == null)
		{
			words = new Dictionary<string, string>();
			TextAsset file = Resources.Load("Localization") as TextAsset;
			foreach (string line in file == null ? new string[0] : file.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					words[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
		string text;
		return words.TryGetValue(key, out text) ? text : key;
	}
}
