// Stand-in for the game server: the real game sends the same JSON requests over the network. This one
// answers in the same process. It keeps the player's account, read from the Data/Profile.json that the
// client reads too, and reads the shipped tables; its clock is the account's serverTime plus Time.time.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

public static class GameServer
{
	// Cost table row of clearing the zodiac cooldown (the game's Const.COST_TYPE.COST_CLEAR_ATRAL_SPIRIT).
	const int CLEAR_CD_COST = 30;

	static JsonObject account;

	public static void Reset()
	{
		account = null;
	}

	static JsonNode Load(string name)
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", name + ".json")));
	}

	static JsonNode Row(string table, int id)
	{
		return Load(table).AsArray().First(row => (int)row["id"] == id);
	}

	static int Now()
	{
		return (int)account["serverTime"] + (int)Time.time;
	}

	public static string Request(string json)
	{
		if (account == null)
			account = Load("Profile").AsObject();
		JsonNode req = JsonNode.Parse(json);
		JsonObject reply = new JsonObject { ["ret"] = 0 };
		JsonArray slots = account["userDevilStore"]["items"].AsArray();
		JsonNode ua = account["ua"];
		switch ((string)req["method"])
		{
			case "refreshdevilstore":
				int rows = Load("DevilStoreInfo").AsArray().Count;
				int last = (int)slots[slots.Count - 1]["id"];
				for (int i = 0; i < slots.Count; i++)
				{
					slots[i]["id"] = (last + i) % rows + 1;
					slots[i]["progress"] = 0;
					slots[i]["received"] = 0;
				}
				reply["userDevilStore"] = account["userDevilStore"].DeepClone();
				break;
			case "updevilstore":
				JsonNode slot = slots[(int)req["index"] - 1];
				slot["progress"] = (int)slot["progress"] + (int)req["num"];
				if ((int)req["type"] == 0)
					slot["time"] = Now();
				reply["progressNum"] = (int)req["num"];
				break;
			case "getdevilaward":
				JsonNode got = slots[(int)req["index"] - 1];
				got["received"] = 1;
				JsonNode info = Row("DevilStoreInfo", (int)got["id"]);
				reply["userItem"] = new JsonObject { ["itemType"] = (int)info["itemType"], ["itemId"] = (int)info["itemId"], ["itemNum"] = (int)info["itemNum"] };
				break;
			case "zodiaclevelup":
				JsonNode level = Row("Zodiac", (int)ua["zodiacLevel"] + 1);
				ua["zodiacLevel"] = (int)ua["zodiacLevel"] + 1;
				ua["astralspirit"] = (int)ua["astralspirit"] - (int)level["astralspirit"];
				ua["cdTime"] = Math.Max((int)ua["cdTime"], Now()) + (int)level["cd"];
				reply["ua"] = ua.DeepClone();
				break;
			case "zodiacclearcd":
				int cash = (int)Row("Cost", CLEAR_CD_COST)["costNum"];
				account["user"]["cash"] = (int)account["user"]["cash"] - cash;
				ua["cdTime"] = 0;
				reply["ua"] = ua.DeepClone();
				reply["cash"] = cash;
				break;
			case "deletefriend":
				string[] ids = ((string)req["ids"]).Split('_');
				JsonArray friends = account["friends"].AsArray();
				foreach (JsonNode friend in friends.Where(f => ids.Contains(((int)f["userId"]).ToString())).ToList())
					friends.Remove(friend);
				break;
			default:
				reply["ret"] = 1;
				break;
		}
		return reply.ToJsonString();
	}
}
