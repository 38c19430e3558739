/*
 * Holds each static table as a dictionary from row id to a typed row. Load must run before any
 * lookup, and Main.Awake calls it right after creating Instance. Each table is read from the
 * Data/<name> text asset and parsed as a JSON array, and each row is filled through Data.SetData,
 * so a row class's public field names must match the JSON keys. Lookups by any other field, such
 * as GetSpecialItem or DropGroupInfoData.GetByDropGroupId, scan the values.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/* 
 * 静态表：Resources/Data/<表名>.json，按id存放
 */
public class StaticData
{
    public static StaticData Instance;

    public Dictionary<object, EquipInfoData> EquipInfoDataDictionary;
    public Dictionary<object, HeroInfoData> HeroInfoDataDictionary;
    public Dictionary<object, SkillInfoData> SkillInfoDataDictionary;
    public Dictionary<object, CostInfoData> CostInfoDataDictionary;
    public Dictionary<object, StageInfoData> StageInfoDataDictionary;
    public Dictionary<object, TowerInfoData> TowerInfoDataDictionary;
    public Dictionary<object, GoodsInfoData> GoodsInfoDataDictionary;
    public Dictionary<object, ChestInfoData> ChestInfoDataDictionary;
    public Dictionary<object, SpecialItemInfoData> SpecialItemInfoDictionary;
    public Dictionary<object, ZodiacInfoData> ZodiacDictionary;
    public Dictionary<object, VipInfoData> VipInfoDictionary;
    public Dictionary<object, DropGroupInfoData> DropGroupInfoDataDictionary;
    public Dictionary<object, HeroRelationshipInfoData> HeroRelationshipInfoDataDictionary;
    public Dictionary<object, DevilStoreInfoData> DevilStoreInfoDataDictionary;

    public void Load()
    {
        EquipInfoDataDictionary = Load<EquipInfoData>("Equip");
        HeroInfoDataDictionary = Load<HeroInfoData>("Hero");
        SkillInfoDataDictionary = Load<SkillInfoData>("Skill");
        CostInfoDataDictionary = Load<CostInfoData>("Cost");
        StageInfoDataDictionary = Load<StageInfoData>("Stage");
        TowerInfoDataDictionary = Load<TowerInfoData>("Tower");
        GoodsInfoDataDictionary = Load<GoodsInfoData>("Goods");
        ChestInfoDataDictionary = Load<ChestInfoData>("Chest");
        SpecialItemInfoDictionary = Load<SpecialItemInfoData>("SpecialItem");
        ZodiacDictionary = Load<ZodiacInfoData>("Zodiac");
        VipInfoDictionary = Load<VipInfoData>("Vip");
        DropGroupInfoDataDictionary = Load<DropGroupInfoData>("DropGroup");
        HeroRelationshipInfoDataDictionary = Load<HeroRelationshipInfoData>("HeroRelationship");
        DevilStoreInfoDataDictionary = Load<DevilStoreInfoData>("DevilStoreInfo");
    }

    /// <summary>
    /// A table is a JSON array of rows, each keyed by its boxed int id.
    /// </summary>
    Dictionary<object, T> Load<T>(string name) where T : Data, new()
    {
        Dictionary<object, T> d = new Dictionary<object, T>();
        JSONNode rows = JSONNode.Parse((Assets.Load("Data/" + name) as TextAsset).text);
        for (int i = 0; i < rows.Count; i++)
        {
            T row = new T();
            row.SetData(rows[i]);
            // Keys are boxed ints, so a lookup must pass an int: 5 finds the row, but 5L or "5" do
            // not. A repeated id overwrites the earlier row.
            d[rows[i]["id"].AsInt] = row;
        }
        return d;
    }

    public SpecialItemInfoData GetSpecialItem(int type, int id)
    {
        // Linear scan for the first row matching both type and id; returns null when none does.
        foreach (SpecialItemInfoData s in SpecialItemInfoDictionary.Values)
        {
            if (s.itemType == type && s.itemId == id)
                return s;
        }
        return null;
    }
}
