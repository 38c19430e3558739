/*
 * Drives the friend-deletion window from a freshly started game, whose profile holds five friends.
 * Each cell is read by its child path. Names lists the cell names in child order, so it reflects
 * the current sort. Selection, sorting and deletion go through Click, which runs three frames
 * before the assertions read the window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class FriendsTests
{
	static DeleteFriendUI Friends()
	{
		Start();
		var ui = Open<DeleteFriendUI>();
		ui.SetFriendListData(Profile.Instance.friends);
		return ui;
	}

	static string Names(Component ui) => string.Join(",", Enumerable.Range(0, Find(ui, "FriendsList").transform.childCount).Select(i => Text(ui, "FriendsList/Cell" + i + "/Name")));

	[Fact]
	public void OpenShowsOneCellAFriend()
	{
		var ui = Friends();
		// The label names the sort that the next click will apply, not the current one.
		Assert.Equal("Guide,Selene,Hyperion,Castor,Rhea", Names(ui));
		Assert.Equal("Lv.35", Text(ui, "FriendsList/Cell1/Level"));
		Assert.Equal("VIP 3", Text(ui, "FriendsList/Cell1/Vip"));
		Assert.Equal("Sort by VIP", Text(ui, "SortBtn/Label"));
	}

	[Fact]
	public void SortCyclesModesAndLabel()
	{
		var ui = Friends();
		Click(ui, "SortBtn");
		// The clicks cycle through VIP, name and level, and each label names the following sort.
		Assert.Equal("Guide,Hyperion,Castor,Selene,Rhea", Names(ui));
		Assert.Equal("Sort by name", Text(ui, "SortBtn/Label"));
		Click(ui, "SortBtn");
		Assert.Equal("Castor,Guide,Hyperion,Rhea,Selene", Names(ui));
		Assert.Equal("Sort by level", Text(ui, "SortBtn/Label"));
		Click(ui, "SortBtn");
		Assert.Equal("Sort by VIP", Text(ui, "SortBtn/Label"));
	}

	[Fact]
	public void PickTogglesSelection()
	{
		var ui = Friends();
		UISprite check = Find(ui, "FriendsList/Cell1/Check").GetComponent<UISprite>();
		Assert.False(check.enabled);
		Click(ui, "FriendsList/Cell1");
		Assert.Equal(new[] { 2051 }, ui.ltDelFriendsID);
		Assert.True(check.enabled);
		Click(ui, "FriendsList/Cell1");
		// A second click on the same cell removes the id again and hides the check.
		Assert.Empty(ui.ltDelFriendsID);
		Assert.False(check.enabled);
	}

	[Fact]
	public void DeleteSendsPickedIds()
	{
		var ui = Friends();
		Click(ui, "DelBtn");
		Assert.Null(ShopTests.Server());
		Click(ui, "FriendsList/Cell0");
		Click(ui, "FriendsList/Cell1");
		Click(ui, "DelBtn");
		// A selection that includes the system friend blocks the whole delete and sends nothing,
		// but the picks stay selected.
		Assert.Equal("The system friend cannot be deleted.", AwardTipsManager.instance.label.text);
		Assert.Null(ShopTests.Server());
		Assert.Equal(5, Profile.Instance.friends.Count);
		// Clicking Cell0 drops the system friend from the kept selection and Cell2 adds Hyperion.
		// The request then lists the friends that remain.
		Click(ui, "FriendsList/Cell0");
		Click(ui, "FriendsList/Cell2");
		Click(ui, "DelBtn");
		Assert.Equal(new[] { 1, 2053, 2054 }, ShopTests.Server()["friends"].AsArray().Select(f => (int)f["userId"]));
		Assert.Equal("Guide,Castor,Rhea", Names(ui));
	}

	[Fact]
	public void CloseDestroysWindow()
	{
		var ui = Friends();
		Click(ui, "BtnClose");
		// Unity's overloaded bool test is false once the object is destroyed.
		Assert.False(ui);
	}

	[Fact]
	public void SortTieBreaks()
	{
		var ui = Friends();
		var l = new List<UserFriendData>();
		foreach (var (id, n, lv, vip) in new[] { (5, "b", 2, 2), (4, "a", 2, 1), (3, "a", 1, 2), (2, "a", 1, 1), (1, "b", 1, 1) })
			l.Add(new UserFriendData { userId = id, userName = n, godshipLevel = lv, vipLevel = vip });
		ui.SetFriendListData(l);
		foreach (var order in new[] { new[] { 2, 1, 4, 3, 5 }, new[] { 2, 3, 4, 1, 5 }, new[] { 2, 1, 3, 4, 5 } })
		{
			Click(ui, "SortBtn");
			// Every sort is ascending. VIP ties break by level then name, name ties by level then
			// VIP, and level ties by VIP then name. The list passed in is sorted in place.
			Assert.Equal(order, l.Select(f => f.userId));
		}
	}
}
