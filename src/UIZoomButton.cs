/*
 * Drives a button built from up to three layers for both its sprite and its label: a base layer, a
 * second layer that fades in while pressed, and a third that shows selection. With no third layer,
 * the second shows selection too. Update sets up the layers once after each enable, then each
 * frame enables or hides layers from their current alpha, so OnPress and OnSelectChange only tween
 * alpha, scale and tint. OnDisable clears the init flag and drops one-shot tweeners, so the next
 * enable starts again from the selected state.
 */
using UnityEngine;

/// <summary>
/// 缩放按钮
/// </summary>
public class UIZoomButton : UITemplate
{
	public Color pressedTint = Color.white;
	/// <summary>
	/// Zero turns off both the press scale tween and the scale reset in InitWidget.
	/// </summary>
	public float pressedScale;

	public UIWidget sprite;		
	public UIWidget sprite2;	
	public UIWidget sprite3;	
	public UIWidget label;		
	public UIWidget label2;		
	public UIWidget label3;		

    public bool enabledAnim = true;
	bool mDisabled;
	bool inited = false;
	static float duration = .2f;
	
	protected override void Initialite()
	{
		base.Initialite();
	}
	
	public int width
	{
		get
		{
			return sprite == null ? 0 : sprite.width;
		}
		// Also sets the BoxCollider's x size to value, even when no sprite is set.
		set
		{
			if (sprite != null)
			{
				if (sprite.width != value)
				{
					sprite.width = value;
				}
			}
			BoxCollider col = GetComponent<BoxCollider>();
			if (col != null)				
			{
				Vector2 size = col.size;
				size.x = value;
				col.size = size;
			}
		}
	}
	
	public int height
	{
		get
		{
			return sprite == null ? 0 : sprite.height;
		}
		set
		{
			if (sprite != null)
			{
				if (sprite.height != value)
				{
					sprite.height = value;
				}
			}
			BoxCollider col = GetComponent<BoxCollider>();
			if (col != null)				
			{
				Vector2 size = col.size;
				size.y = value;
				col.size = size;
			}
		}
	}

	void OnDisable()
	{
		inited = false;
		// Only Style.Once tweeners are destroyed; looping ones stay.
		Component[] lights = new Component[] {transform, sprite, sprite2, sprite3, label, label2, label3};
		foreach (Component light in lights)
		{
			if (light != null)
			{
				var tw = light.GetComponent<UITweener>();
				if (tw != null && tw.style == UITweener.Style.Once)
				{
					Destroy(tw);
				}
			}
		}
	}

	/// <summary>
	/// Base layer is hidden when selected. Each upper layer is given a depth above the layer below
	/// it: w depth 5 and w2 depth 3 give w2 depth 6.
	/// </summary>
	private void InitWidget(UIWidget w, UIWidget w2, UIWidget w3)
	{
		if (w == null)
		{
			return ;
		}
		w.enabled = !selected;
		w.alpha = 1;
		if (w2 != null)
		{
			w2.alpha = 0;
			w2.enabled = false;
			if (w2.depth <= w.depth)
			{
				w2.depth = w.depth + 1;
			}
			if (w3 != null)
			{
				w3.enabled = selected;
				w3.alpha = selected ? 1 : 0;
				if (w3.depth <= w2.depth)
				{
					w3.depth = w2.depth + 1;
				}
			}
			else
			{
				w2.enabled = selected;
				w2.alpha = selected ? 1 : 0;
			}
		}
        if (pressedScale != 0) 
        {
            transform.localScale = Vector3.one;
        }
		if (pressedTint != Color.white && sprite != null)
		{
			sprite.color = Color.white;
		}
	}
	
	/// <summary>
	/// Visibility follows alpha: a layer is enabled while its alpha is above 0, and any layer below
	/// a fully opaque one is hidden. For example, w2 alpha 1 and w3 alpha 0.4 leave only w2 and w3
	/// on.
	/// </summary>
	private void UpdateWidget(UIWidget w1, UIWidget w2, UIWidget w3)
	{
		if (w1 == null)
		{
			return;
		}
		w1.enabled = true;
		if (w2 != null)
		{
			w2.enabled = w2.alpha > 0;
			if (w2.alpha >= 1)
			{
				w1.enabled = false;
			}
			if (w3 != null)
			{
				w3.enabled = w3.alpha > 0;
				if (w3.alpha >= 1)
				{
					w1.enabled = w2.enabled = false;
				}
			}
		}
    }
	
	public string text
	{
		get
		{
			if(label is UILabel)
			{
				return (label as UILabel).text;
			}
			return null;
		}
		set
		{
			if(label is UILabel)
			{
				(label as UILabel).text = value;
			}
			if (label2 is UILabel)
			{
				(label2 as UILabel).text = value;
			}
			if(label3 is UILabel)
			{
				(label3 as UILabel).text = value;
			}
		}
	}
	
	public bool disabled
	{
		get
		{
			return mDisabled;
		}
		set
		{
			if (mDisabled != value)
			{
				mDisabled = value;
				// Graying and the collider toggle run only on an actual change; OnPress also
				// returns early while disabled.
				Function.SetGray(gameObject, value);
				Collider col = collider;
				if (col != null)
				{
					col.enabled = !mDisabled;
				}
			}
		}
	}

	protected override void OnDataChange(object data)
	{
		text = data.ToString();
	}

	protected override void OnSelectChange(bool value)
	{
		// Before the first Update, InitWidget applies selected directly, so no tween is started
		// here.
		if (!inited)
		{
			return;
		}
		if (sprite == null)
		{
			return;
		}
		if (sprite3 != null)
		{
			TweenAlpha.Begin(sprite3.gameObject, duration, value ? 1 : 0);
		}
		else if (sprite2 != null)
		{
			TweenAlpha.Begin(sprite2.gameObject, duration, value ? 1 : 0);
		}
		if (label3 != null)
		{
			TweenAlpha.Begin(label3.gameObject, duration, value ? 1 : 0);
		}
		else if (label2 != null)
		{
			TweenAlpha.Begin(label2.gameObject, duration, value ? 1 : 0);
		}
	}

	void OnPress(bool isPressed) 
	{
		if (mDisabled)
		{
			return;
		}
		// Click sound plays on release only, and not for a selected button.
		if (!isPressed && enabledAnim && !selected)
		{
            AudioManager.instance.PlayClip("ui/click");
		}
		if (pressedScale != 0)
		{
            TweenScale.Begin(gameObject, duration, isPressed && enabledAnim ? Vector3.one * pressedScale : Vector3.one);
		}
		if (pressedTint != Color.white)
		{
            TweenColor.Begin(sprite.gameObject, duration, isPressed && enabledAnim ? pressedTint : Color.white);
		}
		if (label2 != null)
		{
            // After release, the second label stays opaque when selected and there is no third
            // label, since it is then the selection layer.
            TweenAlpha.Begin(label2.gameObject, duration, isPressed && enabledAnim || selected && label3 == null ? 1 : 0);
		}
		if (sprite2 != null)
		{
            TweenAlpha.Begin(sprite2.gameObject, duration, isPressed && enabledAnim || selected && sprite3 == null ? 1 : 0);
		}
	}

	void Update()
	{
		if (!inited)
		{
			InitWidget(sprite, sprite2, sprite3);
			InitWidget(label, label2, label3);
			inited = true;
		}
		UpdateWidget(sprite, sprite2, sprite3);
		UpdateWidget(label, label2, label3);
	}
}
