/*
 * Drives the zodiac window through the TestGame helpers. Each test calls OpenAt to reach a zodiac
 * level and open ZodiacUI, then clicks buttons and advances frames. It then checks labels, star
 * sprites, the list's scroll offset and profile values. X returns the list panel's clip offset, or
 * a page cell's local x position. When the two are equal, the list is centred on that page.
 * Sprites turns each star's sprite name, minus its first twelve characters, into one token per
 * star.
 */
using System.Linq;
using NORVAVIA.Game.DataCenter;
using UnityEngine;
using Xunit;
using static TestGame;

public class ZodiacTests
{
	/// <summary>
	/// Both paths point into page 2, where level 23 lies because the page is level / 10 (23 / 10 =
	/// 2).
	/// </summary>
	const string Btn = "ZodiacList/Cell2/BtnActive", Stars = "ZodiacList/Cell2/Container/ZodiacArrange3/Stars/";

	static ZodiacUI OpenAt(int level)
	{
		Start();
		// The loop starts at 23, so OpenAt(23) sends no request, while OpenAt(29) sends six.
		for (int i = 23; i < level; i++)
			GameServer.Request("{\"method\":\"zodiaclevelup\"}");
		// Writing the level after the requests leaves the profile at exactly the requested level,
		// whatever the server replies changed.
		Profile.Instance.ua.zodiacLevel = level;
		return Open<ZodiacUI>();
	}

	static float X(ZodiacUI w, int page = -1)
	{
		// A negative page, the default, reads the current scroll position instead of a cell's
		// position.
		return page < 0 ? w.zodiacList.panel.clipOffset.x : Find(w, "ZodiacList/Cell" + page).transform.localPosition.x;
	}

	static string Sprites(ZodiacUI w, string stars)
	{
		// Substring(12) throws if any sprite name under the row is shorter than twelve characters.
		return string.Join(" ", Find(w, stars).GetComponentsInChildren<UISprite>().Select(s => s.spriteName.Substring(12)));
	}

	[Fact]
	public void OpenShowsBonusesCostSignAndStars()
	{
		ZodiacUI w = OpenAt(23);
		Assert.Equal("+2% +2% +2% +2% +2% +1% +0.5% +0.5% +0.5% +1% +0.5% +0.5% +0.5% +1% +0.5%", string.Join(" ", Find(w, "Buff").GetComponentsInChildren<UILabel>().Select(l => l.text)));
		Assert.Equal("200 58 Gemini:(First Circle) Wind damage +0.500% Zodiac", string.Join(" ", new[] { "ZodiacValue", "RequireValue", "Name", "PropertyValue", "Title" }.Select(p => Text(w, p))));
		Assert.Equal(12, w.cells.Count);
		Assert.Equal(X(w, 2), X(w));
		Assert.Equal("4 4 4 4 1 1 1 1 1 1", Sprites(w, Stars));
		Assert.Equal("2 2 2 2 2 2 2 2 2 2", Sprites(w, "ZodiacList/Cell0/Container/ZodiacArrange1/Stars"));
		Assert.Equal("1 1 1 1 1 1 1 1 1 1", Sprites(w, "ZodiacList/Cell3/Container/ZodiacArrange4/Stars"));
		// Of stars 2, 3 and 4, only star 3 fades in and out.
		Assert.Equal(new[] { false, true, false }, new[] { 2, 3, 4 }.Select(i => Find(w, Stars + i).GetComponent<TweenAlpha>().enabled));
		Engine.Press(Find(w, Stars + 4), true);
		Assert.Equal("Earth damage +0.500%", AwardTipsManager.instance.label.text);
	}

	[Fact]
	public void EveryFrameShowsCooldownArrowsAndName()
	{
		ZodiacUI w = OpenAt(23);
		Assert.Equal("Cooldown 01:23:20 of 02:00:00", Text(w, "CDValue"));
		// The cooldown goes from 5000 s to 8000 s (02:13:20), past the 7200 s limit, and one frame
		// refreshes the label.
		Profile.Instance.ua.cdTime += 3000;
		Frames(1);
		Assert.Equal("Cooldown 02:13:20, over the limit of 02:00:00", Text(w, "CDValue"));
		foreach (int page in new[] { 0, 11 })
		{
			w.GoToIndex(page);
			Frames(7);
			// The first page hides the left arrow and the last page (11) hides the right arrow.
			Assert.Equal(page > 0, Find(w, "BtnLeft").activeSelf);
			Assert.Equal(page == 0, Find(w, "BtnRight").activeSelf);
			Assert.Equal(page > 0 ? "Pisces:(First Circle)" : "Aries:(First Circle)", Text(w, "Name"));
		}
	}

	[Fact]
	public void ArrowsAndBackToMySignMoveTheList()
	{
		ZodiacUI w = OpenAt(23);
		Click(w, "BtnRight");
		Assert.Equal(X(w, 3), X(w));
		Click(w, "BtnLeft");
		Click(w, "BtnLeft");
		Assert.Equal(X(w, 1), X(w));
		Click(w, "BtnRePos");
		Assert.Equal(X(w, 2), X(w));
		w.zodiacList.panel.clipOffset = new Vector2(300, 0);
		foreach (string b in new[] { "BtnLeft", "BtnRight", "BtnRePos" })
			Click(w, b);
		Assert.Equal(300, X(w));
	}

	[Fact]
	public void LightingAStarLevelsUpAndRefreshes()
	{
		ZodiacUI w = OpenAt(23);
		Click(w, Btn);
		UserAstralData ua = Profile.Instance.ua;
		// One light raises the level from 23 to 24 and spends the 58 spirit shown earlier (200 -
		// 58 = 142).
		Assert.Equal(new[] { 24, 142, 1797168900 }, new[] { ua.zodiacLevel, ua.astralspirit, ua.cdTime });
		Assert.NotNull(Find(w, Stars + 3).GetComponentInChildren<ParticlesCtrl>());
		Frames(40);
		Assert.Equal("142 60 Thunder damage +0.500%", string.Join(" ", new[] { "ZodiacValue", "RequireValue", "PropertyValue" }.Select(p => Text(w, p))));
		Assert.Equal("4 4 4 4 4 1 1 1 1 1", Sprites(w, Stars));
		Assert.True(Find(w, Stars + 4).GetComponent<TweenAlpha>().enabled);
	}

	[Theory, InlineData(29), InlineData(119)]
	public void TenthStarMovesToNextPage(int level)
	{
		ZodiacUI w = OpenAt(level);
		Profile.Instance.ua.astralspirit = 999;
		// The shipped table ends at level 120; the pages of the next stage read on.
		for (int l = 121; l <= 240; l++)
			StaticData.Instance.ZodiacDictionary[l] = StaticData.Instance.ZodiacDictionary[120];
		// level / 10 picks the page holding the level: 29 gives Cell2 and 119 gives Cell11.
		Click(w, "ZodiacList/Cell" + level / 10 + "/BtnActive");
		Frames(40);
		// The page index wraps every twelve pages: level 30 gives page 3, and level 120 gives 12 %
		// 12 = 0.
		int next = (level + 1) / 10 % 12;
		Assert.Equal(level + 1, Profile.Instance.ua.zodiacLevel);
		Assert.Equal(X(w, next), X(w));
		Assert.True(Find(w, "ZodiacList/Cell" + next + "/BtnActive").activeSelf);
	}

	[Fact]
	public void ShortOfSpiritWarnsWithoutRequest()
	{
		ZodiacUI w = OpenAt(23);
		Profile.Instance.ua.astralspirit = 57;
		Click(w, Btn);
		Click(w, Btn);
		Frames(40);
		// With 57 spirit, one short of the 58 needed, each click opens its own warning and the
		// level stays 23.
		Assert.Equal(new[] { "Not enough astral spirit.", "Not enough astral spirit." }, UIManager.root.GetComponentsInChildren<PopUpUI>().Select(p => p.content.text));
		Assert.Equal(23, Profile.Instance.ua.zodiacLevel);
	}

	[Fact]
	public void CooldownOverVipMaxOffersClearing()
	{
		ZodiacUI w = OpenAt(23);
		// Three lights take spirit from 200 to 20 (58 + 60 + 62) and push the cooldown past the
		// limit.
		for (int i = 0; i < 3; i++)
		{
			Click(w, Btn);
			Frames(40);
		}
		UserAstralData ua = Profile.Instance.ua;
		Assert.Equal(20, ua.astralspirit);
		Assert.Equal("Clear cooldown 50[sprite=icon_cash]", Text(w, Btn + "/BtnText"));
		// 49 cash is one short of the 50-cash clear price, so the recharge prompt shows; 300 cash
		// later leaves 250.
		Profile.Instance.user.cash = 49;
		Click(w, Btn);
		Assert.Equal("Not enough diamonds. Recharge now?", UIManager.root.GetComponentInChildren<PopUpUI>().content.text);
		Assert.True(ua.GetRecoverTime() > 7200);
		Profile.Instance.user.cash = 300;
		Click(w, Btn);
		Assert.Equal(new[] { 0, 250 }, new[] { ua.GetRecoverTime(), Profile.Instance.user.cash });
		Assert.Equal("Light a star", Text(w, Btn + "/BtnText"));
	}

	[Fact]
	public void HelpButtonOpensTrainHelp()
	{
		ZodiacUI w = OpenAt(23);
		Click(w, "BtnDes");
		Assert.StartsWith("Spend astral spirit", UIManager.root.GetComponentInChildren<AdventureHelpWindow>().content.text);
	}

	[Fact]
	public void StatusIndexAndStageRules()
	{
		ZodiacUI w = OpenAt(23);
		// Levels up to the current one count as activated, the next level counts as next, and
		// later levels count as not yet.
		Assert.Equal(new[] { zodiacStatus.zodiacActivated, zodiacStatus.zodiacActivated, zodiacStatus.zodiacNext, zodiacStatus.zodiacNotYet }, new[] { 1, 23, 24, 25 }.Select(w.GetStatus));
		int[] levels = { 0, 9, 10, 23, 119, 120, 135 };
		// Index is level / 10 within a 120-level stage: 135 is stage 1, index 1, and 120 starts
		// stage 1 at index 0.
		Assert.Equal(new[] { 0, 0, 1, 2, 11, 0, 1 }, levels.Select(ZodiacInfoData.GetZodiacIndex));
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1 }, levels.Select(ZodiacInfoData.GetZodiacStage));
	}
}
