/*
 * Checks the devil store window and its store data from a freshly started player. The tests cover
 * the header labels, the five slots' bars and buttons, refreshing, free and paid steps, claiming,
 * and the activity window from actConf. Server reads GameServer's private static account by
 * reflection, so a null result shows a click sent no request. Each test starts over, so values
 * such as 300 cash and two free refreshes are the starting ones.
 */
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static TestGame;

public class ShopTests
{
	// The server stand-in's account: null until a first request reaches it.
	internal static JsonObject Server() => (JsonObject)typeof(GameServer).GetField("account", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

	static DevilStoreUI Shop()
	{
		Start();
		return Open<DevilStoreUI>();
	}

	static UserDevilStoreData Store => Profile.Instance.userDevilStore;

	/// <summary>
	/// Paths number the slots from 1, while store indexes start at 0, so Slot(1) is
	/// GetDevilItemProgress(0).
	/// </summary>
	static string Slot(int i, string path) => "Items/Item" + i + "/" + path;

	[Fact]
	public void OpenShowsHeaderAndSlots()
	{
		var ui = Shop();
		Assert.Equal("Event Shop", Text(ui, "Title"));
		Assert.Equal("Free refreshes: 2", Text(ui, "FreeRefresh"));
		Assert.Equal("Refresh (ticket)", Text(ui, "BtnRefresh/BtnText"));
		Assert.Equal("Luck: 3", Text(ui, "LuckyNumber"));
		Assert.Equal("From " + TimeUtil.IntToDataTime(1797120000).ToString("yyyy-MM-dd HH:mm") + " to " + TimeUtil.IntToDataTime(1797724800).ToString("yyyy-MM-dd HH:mm"), Text(ui, "TimeInfo"));
		Assert.Equal("Athena", Text(ui, Slot(1, "ItemName")));
		Assert.Equal("hero_athena", Find(ui, Slot(1, "ItemInfo/Icon")).GetComponent<UISprite>().spriteName);
		Assert.Equal("4/30", Text(ui, Slot(1, "Progress Bar/LabelProgressNum")));
		// The slider value is progress over maximum, 4/30.
		Assert.Equal(4 / 30f, Find(ui, Slot(1, "Progress Bar")).GetComponent<UISlider>().value);
		Assert.Equal("1000[sprite=icon_gold] x1", Text(ui, Slot(2, "CostEnhance1/CostEnhance1Text")));
		Assert.Equal("100[sprite=icon_cash] x10", Text(ui, Slot(3, "CostEnhance2/CostEnhance2Text")));
		Assert.Equal("Max", Text(ui, Slot(4, "Progress Bar/LabelProgressNum")));
		// One letter per slot gives the only indicator expected to show: F is free step, C is both
		// cost buttons, R is claim and G is got.
		string st = "FCCRG";
		for (int i = 1; i <= 5; i++)
		{
			Assert.Equal(st[i - 1] == 'F', Find(ui, Slot(i, "FreeEnhance")).activeSelf);
			Assert.Equal(st[i - 1] == 'C', Find(ui, Slot(i, "CostEnhance1")).activeSelf);
			Assert.Equal(st[i - 1] == 'C', Find(ui, Slot(i, "CostEnhance2")).activeSelf);
			Assert.Equal(st[i - 1] == 'R', Find(ui, Slot(i, "GetAward")).activeSelf);
			Assert.Equal(st[i - 1] == 'G', Find(ui, Slot(i, "Got")).GetComponent<UISprite>().enabled);
		}
	}

	[Fact]
	public void RefreshWithToolFlipsSlotsInTurn()
	{
		var ui = Shop();
		Click(ui, "BtnRefresh");
		Assert.Equal(1, Profile.Instance.GetDevilToolNumber());
		Assert.Equal(300, Profile.Instance.user.cash);
		// A tool refresh spends a devil tool, leaves cash at 300 and replaces all five item ids.
		Assert.Equal(new[] { 6, 7, 8, 1, 2 }, Store.items.ConvertAll(s => s.id));
		Assert.True(Find(ui, "Items/Item1").transform.localScale.x < 1);
		// Slots flip in turn: slot 1 is already mid-shrink while slot 5 has not yet started.
		Assert.Equal(1, Find(ui, "Items/Item5").transform.localScale.x);
		Assert.Equal("Free refreshes: 2", Text(ui, "FreeRefresh"));
		Frames(60);
		for (int i = 1; i <= 5; i++)
			Assert.Equal(1, Find(ui, "Items/Item" + i).transform.localScale.x);
		Assert.Equal("100Diamond", Text(ui, Slot(1, "ItemName")));
		Assert.Equal("0/15", Text(ui, Slot(1, "Progress Bar/LabelProgressNum")));
		// The free refresh count on screen only drops once the flip has finished.
		Assert.Equal("Free refreshes: 1", Text(ui, "FreeRefresh"));
	}

	[Fact]
	public void RefreshWithoutToolPaysCashOrPrompts()
	{
		Start();
		Profile.Instance.GetDevilTool().itemNum = 0;
		Profile.Instance.user.cash = 19;
		var ui = Open<DevilStoreUI>();
		Assert.Equal("Refresh 20[sprite=icon_cash]", Text(ui, "BtnRefresh/BtnText"));
		Click(ui, "BtnRefresh");
		Assert.Null(Server());
		// 19 cash is below the 20 price, so a prompt opens and no request is sent.
		Assert.Equal("Not enough diamonds. Recharge now?", UIManager.root.GetComponentInChildren<PopUpUI>().content.text);
		Profile.Instance.user.cash = 300;
		Click(ui, "BtnRefresh");
		// With enough cash the refresh costs 300-20=280.
		Assert.Equal(280, Profile.Instance.user.cash);
		Assert.Equal(6, Store.items[0].id);
	}

	[Fact]
	public void FreeStepAnimatesAndStartsCooldown()
	{
		var ui = Shop();
		UISlider bar = Find(ui, Slot(1, "Progress Bar")).GetComponent<UISlider>();
		Click(ui, Slot(1, "FreeEnhance"));
		Assert.Equal(5, Store.GetDevilItemProgress(0));
		// Progress moves to 5 at once, but the bar animates and is still between 4/30 and 5/30.
		Assert.InRange(bar.value, 4.01f / 30, 4.99f / 30);
		Frames(60);
		Assert.Equal(5 / 30f, bar.value);
		Assert.Equal("5/30", Text(ui, Slot(1, "Progress Bar/LabelProgressNum")));
		Assert.False(Find(ui, Slot(1, "FreeEnhance")).activeSelf);
		Assert.True(Find(ui, Slot(1, "CostEnhance1")).activeSelf);
		// The 30-minute cooldown shows about two seconds already gone.
		Assert.Equal("Next free step in 00:29:58", Text(ui, Slot(1, "NextFreeTime")));
		Frames(30, 1);
		// Thirty frames of 1 s take 30 s off, from 29:58 to 29:28.
		Assert.Equal("Next free step in 00:29:28", Text(ui, Slot(1, "NextFreeTime")));
		Frames(2, 900);
		// Adding 1800 s ends the cooldown, so the free step returns and the label clears.
		Assert.True(Find(ui, Slot(1, "FreeEnhance")).activeSelf);
		Assert.Equal("", Text(ui, Slot(1, "NextFreeTime")));
	}

	[Fact]
	public void PaidStepsChargeGoldOrDiamonds()
	{
		var ui = Shop();
		Profile.Instance.user.gold = 9999;
		Click(ui, Slot(2, "CostEnhance2"));
		// No request reaches the server for a paid step.
		Assert.Null(Server());
		Assert.Equal(6, Store.GetDevilItemProgress(1));
		Click(ui, Slot(2, "CostEnhance1"));
		Assert.Equal(7, Store.GetDevilItemProgress(1));
		// The gold step takes the 1000 gold its label shows: 9999-1000=8999.
		Assert.Equal(8999, Profile.Instance.user.gold);
		Click(ui, Slot(3, "CostEnhance1"));
		Click(ui, Slot(3, "CostEnhance2"));
		Assert.Equal(13, Store.GetDevilItemProgress(2));
		Assert.Equal(190, Profile.Instance.user.cash);
		Assert.Equal(8999, Profile.Instance.user.gold);
	}

	[Fact]
	public void ClaimAddsAwardAndShowsGot()
	{
		var ui = Shop();
		Click(ui, Slot(4, "GetAward"));
		// The claim adds 50000 to the starting 30000 gold.
		Assert.Equal(80000, Profile.Instance.user.gold);
		Assert.Equal("You got 50000Gold", AwardTipsManager.instance.label.text);
		Assert.True(Find(ui, Slot(4, "Got")).GetComponent<UISprite>().enabled);
		Assert.False(Find(ui, Slot(4, "GetAward")).activeSelf);
		Assert.Equal(DevilItemStatus.Got, Store.GetDevilItemStatus(3));
	}

	[Fact]
	public void HelpOpensDescription()
	{
		var ui = Shop();
		Click(ui, "BtnDes");
		Assert.StartsWith("Each slot fills step by step", UIManager.root.GetComponentInChildren<AdventureHelpWindow>().content.text);
	}

	[Fact]
	public void ActiveAndTimeOverFollowActConf()
	{
		Start();
		Assert.True(DevilStoreUI.DevilStoreActive());
		// While actConf holds no devilStore entry, the store counts as active.
		Assert.False(DevilStoreUI.DevilStoreTimeOver());
		int now = TimeUtil.GetNowInt();
		Profile.Instance.actConf = "{\"devilStore\":{\"beginTime\":" + (now + 5) + ",\"endTime\":" + (now + 10) + "}}";
		Assert.False(DevilStoreUI.DevilStoreActive());
		// Before beginTime the store is neither active nor over.
		Assert.False(DevilStoreUI.DevilStoreTimeOver());
		Frames(1, 7);
		Assert.True(DevilStoreUI.DevilStoreActive());
		Frames(1, 5);
		Assert.False(DevilStoreUI.DevilStoreActive());
		// At now+12 the window has passed endTime, so the store is inactive and over.
		Assert.True(DevilStoreUI.DevilStoreTimeOver());
		Profile.Instance.actConf = "{}";
		Assert.False(DevilStoreUI.DevilStoreActive());
		// An empty config now gives inactive and over.
		Assert.True(DevilStoreUI.DevilStoreTimeOver());
	}

	[Fact]
	public void SlotStatusRules()
	{
		Start();
		int now = TimeUtil.GetNowInt();
		var s = Store.items[1];
		Assert.Equal(1200, Store.GetDevilItemCD(1));
		s.time = now - 1799;
		Assert.Equal(DevilItemStatus.Cost, Store.GetDevilItemStatus(1));
		s.time = now - 1800;
		// A slot turns Free only after 1800 s since its time, and 1799 s still gives Cost.
		Assert.Equal(DevilItemStatus.Free, Store.GetDevilItemStatus(1));
		s.time = now;
		s.progress = 20;
		Assert.Equal(DevilItemStatus.Receiving, Store.GetDevilItemStatus(1));
		s.received = true;
		s.progress = 0;
		// received wins even with progress reset to 0.
		Assert.Equal(DevilItemStatus.Got, Store.GetDevilItemStatus(1));
	}
}
