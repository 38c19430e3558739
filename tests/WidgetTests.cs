/*
 * Tests the zoom button and the text counter. Most tests use the devil store's refresh button from
 * a fresh game, pressing it through the engine and running frames until its tweens finish. The
 * last test builds a counter on a bare object after only Engine.Reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class WidgetTests
{
	static UIZoomButton Refresh(out UISprite light)
	{
		Start();
		DevilStoreUI w = Open<DevilStoreUI>();
		light = Find(w, "BtnRefresh/Light").GetComponent<UISprite>();
		return Find(w, "BtnRefresh").GetComponent<UIZoomButton>();
	}

	[Fact]
	public void PressAndReleaseTweenAndClick()
	{
		UIZoomButton b = Refresh(out UISprite light);
		Engine.Press(b.gameObject, true);
		Frames(10);
		// Holding the button shrinks it to 0.9, shows the light layer and hides the base sprite.
		Assert.Equal(new[] { 0.9f, 1 }, new[] { b.transform.localScale.x, light.alpha });
		Assert.False(b.sprite.enabled);
		Engine.Press(b.gameObject, false);
		Frames(10);
		Assert.Equal(new[] { 1f, 0 }, new[] { b.transform.localScale.x, light.alpha });
		// The click sound plays once, on release.
		Assert.Equal(new[] { "ui/click" }, Main.instance.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void SelectedShowsLayerThreeOrTwo()
	{
		UIZoomButton b = Refresh(out UISprite light);
		b.selected = true;
		Frames(10);
		Assert.Equal(1, light.alpha);
		Assert.False(b.sprite.enabled);
		Engine.Press(b.gameObject, false);
		Frames(10);
		Assert.Equal(1, light.alpha);
		// A selected button keeps the light lit through a release and plays no sound.
		Assert.Empty(Main.instance.GetComponent<AudioSource>().played);
		GameObject go = new GameObject("B");
		UISprite[] s = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject c = new GameObject("S" + i);
			c.transform.parent = go.transform;
			s[i] = c.AddComponent<UISprite>();
		}
		UIZoomButton z = go.AddComponent<UIZoomButton>();
		z.sprite = s[0];
		z.sprite2 = s[1];
		z.sprite3 = s[2];
		Frames(1);
		z.selected = true;
		Frames(10);
		// With three layers, selection shows only sprite3 and hides the first two. The depths
		// follow layer order 0, 1, 2.
		Assert.Equal(new[] { false, false, true }, s.Select(x => x.enabled));
		Assert.Equal(new[] { 1f, 0, 1 }, s.Select(x => x.alpha));
		Assert.Equal(new[] { 0, 1, 2 }, s.Select(x => x.depth));
	}

	[Fact]
	public void DisabledIsGrayAndIgnoresPresses()
	{
		UIZoomButton b = Refresh(out UISprite light);
		b.disabled = true;
		Assert.All(b.GetComponentsInChildren<UIWidget>(), x => Assert.Equal(Color.gray, x.color));
		// Disabling grays every child widget and turns the collider off, so presses are ignored.
		Assert.False(b.collider.enabled);
		b.SendMessage("OnPress", true);
		Frames(10);
		Assert.Equal(1, b.transform.localScale.x);
		b.disabled = false;
		Assert.True(b.collider.enabled);
		Assert.Equal(Color.white, light.color);
	}

	[Fact]
	public void TextAndSizeFollow()
	{
		UIZoomButton b = Refresh(out UISprite light);
		b.data = 5;
		Assert.Equal("5", b.text);
		b.width = 120;
		b.height = 50;
		Assert.Equal(new[] { 120, 50 }, new[] { b.sprite.width, b.height });
		// The width and height reach both the sprite and the box collider.
		Assert.Equal(new Vector3(120, 50, 0), ((BoxCollider)b.collider).size);
	}

	[Fact]
	public void DisableDropsHalfPlayedTweens()
	{
		UIZoomButton b = Refresh(out UISprite light);
		Engine.Press(b.gameObject, true);
		Frames(2);
		b.gameObject.SetActive(false);
		b.gameObject.SetActive(true);
		Frames(10);
		// Deactivating during a press drops the half-played tweens, so the button settles back at
		// rest.
		Assert.Equal(new[] { 1f, 0 }, new[] { b.transform.localScale.x, light.alpha });
	}

	[Fact]
	public void CounterShowsFirstValueThenCounts()
	{
		Engine.Reset();
		GameObject go = new GameObject("C");
		new GameObject("L").transform.parent = go.transform;
		UILabel label = go.transform.Find("L").gameObject.AddComponent<UILabel>();
		UITextCounter c = go.AddComponent<UITextCounter>();
		c.prefix = "+{0}";
		string shown = "";
		// The label is read before each frame, so it lags one frame. The first value appears at
		// once, later values count toward the target, and setting the same value again keeps the
		// count going.
		foreach (int v in new[] { 100, 200, 200, 121, 121, 217 })
		{
			c.data = v;
			shown += label.text + " ";
			Engine.Frame(0.02f);
		}
		Assert.Equal("+100 +100 +110 +119 +120 +121 ", shown);
		Assert.Equal("+131", label.text);
	}
}
