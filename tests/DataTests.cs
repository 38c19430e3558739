/*
 * Checks the game's data classes against the tables and player that TestGame.Start loads. Each
 * result is flattened into one joined string, so a single assertion covers a whole row. Item codes
 * are written as type_id_number strings and parsed by CreateFrom. S joins a list with commas and
 * is imported statically, so every class here can use it. Most tests call Start first, because
 * lookups read StaticData.Instance and Profile.Instance; GoldTiersAndCurrencyChecks does not.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using Xunit;
using static UserItemData;
using static ZodiacInfoData;
using static VipInfoData;
using static UserItemDataTests;

public class UserItemDataTests
{
	/// <summary>
	/// Items are rendered with To_String, so item lists compare as type_id_number codes. Any other
	/// element uses its own ToString, as with the int ids in the zodiac and VIP tests.
	/// </summary>
	public static string S<T>(List<T> l) => string.Join(",", l.ConvertAll(i => i is UserItemData u ? u.To_String() : i.ToString()));

	[Fact]
	public void CreateFromPackAndDropGroups()
	{
		TestGame.Start();
		// Null and empty codes give null rather than throwing, but a code with only two parts
		// throws IndexOutOfRangeException, so callers must pass all three parts.
		Assert.Null(CreateFrom(null));
		Assert.Null(CreateFrom(""));
		Assert.Throws<IndexOutOfRangeException>(() => CreateFrom("7_1"));
		Assert.Equal("1_102_3", CreateFrom(StaticData.Instance.GoodsInfoDataDictionary[2], 3).To_String());
		// Drop group 1 yields three items in table order, while an unknown group gives an empty
		// list rather than null.
		Assert.Equal("7_1_2000,1_101_1,5_102_2", S(GetByDropGroupId(1)));
		Assert.Empty(GetByDropGroupId(9));
		// A number of zero counts as empty even though the type and id are set.
		Assert.True(CreateFrom("7_0_5").IsEmpty());
		var l = new List<string> { "7_1_100", "5_101_1", "7_1_50", "1_101_1", "5_101_2", "7_2_5" }.ConvertAll(CreateFrom);
		var p = Pack(l);
		// Pack merges entries that share type and id and keeps first-appearance order: 7_1 gives
		// 100+50=150 and 5_101 gives 1+2=3. 1_101 stays apart from 5_101 because the types differ.
		Assert.Equal("7_1_150,5_101_3,1_101_1,7_2_5", S(p));
		// The first instance of each group is reused, not copied, so l[0] itself now holds the
		// total 150.
		Assert.Same(l[0], p[0]);
		Assert.Empty(Pack(new List<UserItemData>()));
	}

	[Fact]
	public void ShowsEachCategory()
	{
		TestGame.Start();
		// item|name|icon|star|gold star|number
		foreach (string row in new[] { "1_101_5|Iron Swordx5|equip_sword|1|1|1", "2_2_1|Athena|hero_athena|5|5|1", "3_1_2|Max AresX2|hero_ares|4|4|0", "4_1001_3|Fireballx3|skill_fireball|3|3|0",
			"5_101_7|Devil Ticketx7|icon_devil_ticket|0|0|7", "6_1_2|Treasure Chestx2|icon_chest|0|0|0", "7_1_500|500Gold|icon_gold|0|1|500", "7_3_20|20Friendship|icon_friendship|0|0|20",
			"7_6_5|Energyx5|icon_energy|0|6|5", "7_7_3|Full Energy|icon_energy_full|0|6|3" })
		{
			UserItemData i = CreateFrom(row.Split('|')[0]);
			// The first field is the input code and must round-trip through To_String. GetNumber
			// returns 1 for types 1 and 2 whatever the count, 0 for types 3, 4 and 6, and the
			// count for types 5 and 7.
			Assert.Equal(row, string.Join("|", i.To_String(), i.GetName(), i.GetIcon(), i.GetStar(), i.GetGoldStar(), i.GetNumber()));
		}
		// Types 8 and 9 appear in no row above, so their star and gold star are checked on their
		// own.
		Assert.Equal(5, CreateFrom("8_5_1").GetStar());
		Assert.Equal(4, CreateFrom("9_4_1").GetGoldStar());
		Assert.Equal("A plain blade.|God of war.|Hurls a ball of fire.|Refills energy.",
			string.Join("|", Array.ConvertAll(new[] { "1_101_1", "3_1_1", "4_1001_1", "7_7_1" }, s => CreateFrom(s).GetDesc())));
	}

	[Fact]
	public void GoldTiersAndCurrencyChecks()
	{
		// Each tier includes its upper bound: up to 2000 gives 1, even for -5 and 0. Then
		// 2001–4000 gives 2, 4001–10000 gives 3, 10001–20000 gives 4, and anything above gives 5.
		Assert.Equal("1,1,1,2,2,3,3,4,4,5", S(new List<int> { -5, 0, 2000, 2001, 4000, 4001, 10000, 10001, 20000, 20001 }.ConvertAll(n => CreateFrom(7, 1, n).GetGoldIconIndex())));
		Assert.True(CreateFrom("7_1_1").IsGold() && CreateFrom("7_2_1").IsDiamond() && CreateFrom("7_8_1").IsSweepCard() && CreateFrom("7_4_1").IsSpirit());
		// Each check needs type 7 and the matching id together: 5_8 is no sweep card, and 7_8 is
		// no spirit.
		Assert.False(CreateFrom("1_1_1").IsGold() || CreateFrom("7_1_1").IsDiamond() || CreateFrom("5_8_1").IsSweepCard() || CreateFrom("7_8_1").IsSpirit());
	}

	[Fact]
	public void GetAwardAddsToPlayer()
	{
		TestGame.Start();
		foreach (string s in new[] { "7_1_500", "7_2_10", "5_102_2", "6_1_1" })
			CreateFrom(s).GetAward();
		var u = Profile.Instance.user;
		// The totals 30500 and 310 are the starting 30000 gold and 300 cash plus the awards. 5_102
		// keeps its place at 5, so the 2 were added to a stored entry, while the new 6_1_1 is
		// appended at the end.
		Assert.Equal("30500|310|5_101_2,5_102_5,1_101_1,6_1_1", u.gold + "|" + u.cash + "|" + S(Profile.Instance.items));
	}
}

public class UserSkillDataTests
{
	static UserSkillData Sk(int id, int hero) => new UserSkillData { skillId = id, heroId = hero };

	[Fact]
	public void PriceStarsHostRelationAndWeight()
	{
		TestGame.Start();
		// These skill ids and host hero ids are chosen so that the checks below cover both
		// outcomes of each rule.
		UserSkillData s = Sk(1001, 1), max = Sk(1002, 0), top = Sk(3001, 2), ice = Sk(2001, 9);
		var p = Profile.Instance;
		UserHeroData h1 = p.GetHeroById(1), h2 = p.GetHeroById(2);
		Assert.Equal("Fireball|5000|1000|50000", string.Join("|", s.GetInfo().name, s.GetPrice(), ice.GetPrice(), top.GetPrice()));
		Assert.True(s.IsAbleToStrength() && !max.IsAbleToStrength());
		Assert.True(max.IsAbleToRaiseStar());
		Assert.False(s.IsAbleToRaiseStar() || top.IsAbleToRaiseStar());
		Assert.Same(h1, s.GetHost());
		// GetHost returns null for hero id 0 and also for hero id 9.
		Assert.Null(max.GetHost());
		Assert.Null(ice.GetHost());
		// max has heroId 0 yet relates to hero 1, so relation is not read from heroId. A null hero
		// gives false rather than throwing.
		Assert.True(max.IsInRelation(h1) && top.IsInRelation(h2));
		Assert.False(ice.IsInRelation(h1) || top.IsInRelation(h1) || s.IsInRelation((UserHeroData)null));
		// GetSkillWeight accepts a null hero. The hosted skill, weighed against its own host,
		// comes out negative.
		Assert.Equal(756, ice.GetSkillWeight(null));
		Assert.Equal(-7525, s.GetSkillWeight(h1));
		s.isNew = true;
		s.ClearNewTag();
		// The repeated clear must still leave newSkillCount at 0.
		s.ClearNewTag();
		Assert.Equal(0, p.newSkillCount);
	}
}

public class UserMusouDataTests
{
	[Fact]
	public void FormationAndNewTags()
	{
		TestGame.Start();
		var m = new UserMusouData();
		m.SetData(JSONNode.Parse("""{"skillId":2001,"isNew":1}"""));
		// The JSON sets only skillId and isNew, so the name and attack element come from the skill
		// table.
		Assert.Equal("Ice Wall1", m.GetInfo().name + m.GetAttackElement());
		Assert.True(m.IsInFormation());
		Assert.False(new UserMusouData { skillId = 1001 }.IsInFormation());
		// A fresh Profile as root makes the same skill fall out of formation, so formation is read
		// through root, not from the skill alone.
		Assert.False(new UserMusouData { skillId = 2001, root = new Profile() }.IsInFormation());
		m.isNewInPackage = true;
		m.ClearNewTag();
		m.ClearNewTag();
		Assert.Equal(0, Profile.Instance.newMusouCount);
		Profile.Instance.collectionInfo.AddRange(new[] { ItemType.TMusou, ItemType.TMusou });
		m.ClearNewTagInCollection();
		m.ClearNewTagInCollection();
		// The test expects exactly one TMusou entry to remain after the two clears.
		Assert.Single(Profile.Instance.collectionInfo);
	}
}

public class UserTowerDataTests
{
	[Fact]
	public void AwardsTimesAndLevel()
	{
		TestGame.Start();
		var t = Profile.Instance.userTower;
		t.awardStrList.Add("5_101_1");
		// A string added through t shows up in a fresh instance's list, so the award list is
		// shared rather than held per instance.
		Assert.Equal("7_1_1000,7_2_10,5_101_1", string.Join(",", new UserTowerData().GetAwardList()));
		Assert.Equal("7_1_500,5_102_1", S(t.getNextAwards()));
		Assert.Equal("Floor 2", t.GetInfo().name);
		Assert.Equal(1, t.getSelectedLevel());
		t.selectedLevel = 3;
		Assert.Equal(3, t.getSelectedLevel());
		// day is the start of the current day, one day before GetNextDayInt.
		int now = TimeUtil.GetNowInt(), day = TimeUtil.GetNextDayInt() - 86400;
		Assert.Equal(1797153600, t.GetEndTime());
		Assert.Equal(0, t.GetLastTime());
		t.updateTime = now - 100;
		// With updateTime 100 s ago, 3600-100=3500 seconds remain, and an unset updateTime gives
		// 0.
		Assert.Equal(3500, t.GetLastTime());
		Assert.Equal(3, t.GetShowTimes());
		t.updateTime = day;
		// Updating exactly at the day start counts against today's times. One second earlier
		// belongs to the previous day and leaves all 3.
		Assert.Equal(2, t.GetEnableTimes());
		t.updateTime = day - 1;
		Assert.Equal(3, t.GetEnableTimes());
		t.updateTime = now - 86400;
		Assert.Equal(3, t.GetShowTimes());
		TimeUtil.serverTime = day + 86400 - 600;
		t.updateTime = TimeUtil.GetNowInt() - 60;
		// updateTime+3600 would pass midnight, because the update is 660 s before it. The end is
		// capped at day+86400.
		Assert.Equal(day + 86400, t.GetEndTime());
	}
}

public class UserStageAndMailDataTests
{
	[Fact]
	public void StageAwardsAndMail()
	{
		TestGame.Start();
		var s = new UserStageData();
		s.SetData(JSONNode.Parse("""{"stageId":102,"award_1":"7_1_100","award_2":"","award_3":"5_101_1"}"""));
		// The empty award_2 is skipped rather than kept as an empty item.
		Assert.Equal("7_1_100,5_101_1", S(s.GetAwards()));
		Assert.Equal("Dark Cave", s.GetStageDesc());
		var m = new UserMailData { createTime = 1797163000, itemType = 7, itemId = 3, itemNum = 20 };
		RpcGetusermail.preTime = 1797162999;
		Assert.True(m.isNewMail());
		RpcGetusermail.preTime = 1797163000;
		// A mail is new only when created strictly after preTime, so equal times do not count.
		Assert.False(m.isNewMail());
		Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(1797163000).LocalDateTime, m.GetCreateDateTime());
		Assert.Equal("7_3_20", m.getAward().To_String());
		Assert.True(m.isFriendShip());
		m.itemId = 1;
		// Only item 7_3 counts as friendship.
		Assert.False(m.isFriendShip());
	}
}

public class ZodiacInfoDataTests
{
	[Fact]
	public void InfoStagesDescsAndBuffs()
	{
		TestGame.Start();
		Assert.Empty(GetZodiacInfo(0).ToBuffEffects());
		Assert.Same(StaticData.Instance.ZodiacDictionary[23], GetZodiacInfo(23));
		Assert.Equal(1500, GetCDTime(120));
		Assert.Null(GetZodiacInfo(121));
		// Index is (v/10)%12 and stage is v/120. For example, 135 gives 13%12=1 and stage 1, while
		// 119 gives 11 and stage 0.
		Assert.Equal("0:0,0:0,1:0,2:0,11:0,0:1,1:1", S(new List<int> { 0, 9, 10, 23, 119, 120, 135 }.ConvertAll(v => GetZodiacIndex(v) + ":" + GetZodiacStage(v))));
		Assert.Equal("Attack +1.000%", GetZodiacDesc(1));
		Assert.Equal("Thunder damage +0.500%", GetZodiacDesc(24));
		Assert.Equal(0.005, GetZodiacImpValue(15, 14), 5);
		Assert.Equal(0, GetZodiacImpValue(2, 0));
		BuffEffectInfoData one = Assert.Single(GetZodiacInfo(1).ToBuffEffects());
		Assert.Equal("0.01:1", one.percent + ":" + one.effect);
		// Zodiac 120 lists fifteen effects in table order.
		Assert.Equal("1,3,5,7,9,51,52,53,54,55,43,44,45,46,47", S(GetZodiacInfo(120).ToBuffEffects().ConvertAll(b => b.effect)));
	}
}

public class VipInfoDataTests
{
	[Fact]
	public void LevelsExpAndPerks()
	{
		TestGame.Start();
		// Levels rise with exp and stop at the maximum of 5, so 50000 gives the same level as
		// 10000. Negative exp gives 0.
		Assert.Equal("0,0,0,1,2,3,4,5,5", S(new List<int> { -1, 0, 99, 100, 999, 1000, 9999, 10000, 50000 }.ConvertAll(GetLevel)));
		Assert.Equal("5|100|0|7000|0|100|0|7200|12600|0", string.Join("|", GetMaxLevel(), GetLevelExp(600), GetLevelExp(20000), GetLevelMaxExp(4), GetLevelMaxExp(5),
			GetSweepCard(5), GetSweepCard(6), GetZodiacCD(Profile.Instance.user.vipLevel), GetZodiacCD(5), GetZodiacCD(6)));
		var v = StaticData.Instance.VipInfoDictionary;
		Assert.Equal("1,2", S(v[1].GetChests().ConvertAll(c => c.id)));
		Assert.Empty(v[0].GetChests());
	}
}

public class ShopAndFriendDataTests
{
	[Fact]
	public void MysteryLimitGoodsMasterAndSlave()
	{
		TestGame.Start();
		UserMysteryData m = new(3, 0), a = new(1, 0);
		Assert.Equal("Ice Wall|skill_icewall|badge_iron|1|30", string.Join("|", m.GetName(), m.GetIcon(), m.GetCrossIcon(), m.GetStar(), m.GetNumber()));
		Assert.Equal("Athena||5|300", string.Join("|", a.GetName(), a.GetCrossIcon(), a.GetStar(), a.GetNumber()));
		for (int k = 0; k < 4; k++)
			Assert.Equal(Const.CROSS_BADGES[k], new UserMysteryData { spItemInfo = StaticData.Instance.SpecialItemInfoDictionary[9 + k] }.GetCrossIcon());
		Assert.Throws<KeyNotFoundException>(() => new UserMysteryData(9, 0));
		// Sixty frames at the default 1/30 s move game time two seconds before createFrom stamps
		// lastModify.
		TestGame.Frames(60);
		var g = UserLimitGoodsData.createFrom(StaticData.Instance.GoodsInfoDataDictionary[2]);
		Assert.Equal("2|1|0|1797163202", string.Join("|", g.goodsId, g.limitType, g.number, g.lastModify));
		string j = """{"userName":"Selene","heroId":2,"vipLevel":3,"totalRecharge":600,"godshipLevel":35,"userId":2051,"awards":"1,,3","sendAwards":"4,,5,"}""";
		var ms = new UserMasterData();
		var e = new UserMasterData();
		var sl = new UserSlaveData();
		ms.SetData(JSONNode.Parse(j));
		sl.SetData(JSONNode.Parse(j));
		e.SetData(JSONNode.Parse("""{"awards":"","sendAwards":""}"""));
		// Empty parts and the trailing comma are dropped, and an empty string yields an empty
		// list.
		Assert.Equal("1,3|4,5||", string.Join("|", S(ms.shareIds), S(ms.hasSendIds), S(e.shareIds), S(e.hasSendIds)));
		foreach (IFriend f in new IFriend[] { ms, sl })
			Assert.Equal("Selene|2|3|600|35|2051", string.Join("|", f.GetName(), f.GetHeroId(), f.GetVip(), f.GetRecharge(), f.GetLevel(), f.GetFriendId()));
	}
}
