/*
 * Parses comma-separated text tables from Resources into lookup structures on first use. Each
 * table has its own static cache, which stays null until the first getter or lookup that needs it
 * calls LoadTable to fill it; later calls reuse it for the rest of the process. The map table
 * feeds both the map dictionary and the scene list, and the innate and charge tables each fill two
 * caches in one pass, so those pairs always load together. Lookups for missing keys return null,
 * an empty string, an empty list, -1 or int.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 静态配置表，首次使用时从 Resources/config 下的文本表读取。
/// 每行一条记录，字段用逗号分隔，数组字段里的数用空格分隔。
/// </summary>
public static class StaticGameData
{
    /// <summary>
    /// Index is scene ID - 1. It is filled only by LoadMaps, together with _mapDatas.
    /// </summary>
    private static List<SceneData> _sceneDatas;
    private static Dictionary<int, MapData> _mapDatas;
    private static Dictionary<int, WeaponData> _weaponDatas;
    private static Dictionary<int, ShopWeaponList> _shopWeapons;
    /// <summary>
    /// Keyed by weapon ID. Each entry's powerClean holds one value per upgrade level.
    /// </summary>
    private static Dictionary<int, WaveLevelInfoClean> _waveLevelInfoDatas;
    /// <summary>
    /// Keyed by innate ID, with one array entry per innate level starting at 0. _innateCDs runs in
    /// parallel and is filled in the same pass.
    /// </summary>
    private static Dictionary<int, float[]> _innateAdds;
    private static Dictionary<int, double[]> _innateCDs;
    /// <summary>
    /// Maps a level to {exp needed for the next level, diamonds to skip it}.
    /// </summary>
    private static Dictionary<int, int[]> _levelDatas;
    private static List<Achievement> _achievementList;
    private static List<RankGiftData> _rankGiftDatas;
    /// <summary>
    /// Maps an SDK name to the four int arrays from columns 1 to 4 of its row.
    /// </summary>
    private static Dictionary<string, List<int[]>> _rechargeDatas;
    /// <summary>
    /// Item keys from the "items" row. Each position lines up with the same position in every
    /// channel's code array in _chargeIDs.
    /// </summary>
    private static string[] _chargeItems;
    private static Dictionary<string, string[]> _chargeIDs;
    private static List<LocalContentData> _localContents;

    /// <summary>
    /// Returns one string array per non-empty line. Fields are neither trimmed nor unquoted, so a
    /// space next to a comma stays in the field. If the resource is missing, asset is null and
    /// asset.text throws.
    /// </summary>
    private static List<string[]> LoadTable(string path)
    {
        TextAsset asset = (TextAsset)SceneTools.LoadResources(path);
        List<string[]> rows = new List<string[]>();
        // Splitting on both CR and LF with empty entries removed handles either line ending, and
        // blank lines never become rows.
        foreach (string line in asset.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            rows.Add(line.Split(','));
        }
        return rows;
    }

    /// <summary>
    /// Parses a space-separated field such as "10 20 30" into {10, 20, 30}. Runs of spaces are
    /// skipped, an empty field gives an empty array, and a non-number throws.
    /// </summary>
    private static int[] ToInts(string field)
    {
        string[] values = field.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int[] result = new int[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            result[i] = int.Parse(values[i]);
        }
        return result;
    }

    private static float ToFloat(string field)
    {
        // The invariant culture makes "1.5" parse the same on devices whose locale uses a comma as
        // the decimal separator.
        return float.Parse(field, CultureInfo.InvariantCulture);
    }

    #region 场景和地图 config/map: 地图编号,玩法(GamePlayMode)

    /// <summary>
    /// Builds the map dictionary and the scene groups in one pass. The scene comes from mapID /
    /// 100, so map 1205 joins scene 12.
    /// </summary>
    private static void LoadMaps()
    {
        _mapDatas = new Dictionary<int, MapData>();
        Dictionary<int, SceneData> scenes = new Dictionary<int, SceneData>();
        foreach (string[] row in LoadTable("config/map"))
        {
            MapData map = new MapData();
            map.mapID = int.Parse(row[0]);
            // The column may hold a GamePlayMode member name or a number. An unknown name throws.
            map.MapType = (GamePlayMode)Enum.Parse(typeof(GamePlayMode), row[1]);
            // A repeated map ID replaces the dictionary entry but is added to its scene's list a
            // second time.
            _mapDatas[map.mapID] = map;

            int sceneID = MapData.GetSceneID(map.mapID);
            if (!scenes.ContainsKey(sceneID))
            {
                scenes[sceneID] = new SceneData();
            }
            scenes[sceneID].maps.Add(map);
        }
        // 选关的场景从 1 起连续编号；首次战斗图、无尽模式图所在的场景不在其中
        _sceneDatas = new List<SceneData>();
        // Stops at the first missing scene number: with scenes 1, 2 and 4 in the table, only 1 and
        // 2 are listed. This keeps list index equal to scene ID - 1.
        for (int sceneID = 1; scenes.ContainsKey(sceneID); sceneID++)
        {
            _sceneDatas.Add(scenes[sceneID]);
        }
    }

    public static List<SceneData> SceneDatas
    {
        get
        {
            // Shares one load with GetMapData, so whichever runs first builds both caches.
            if (_sceneDatas == null)
            {
                LoadMaps();
            }
            return _sceneDatas;
        }
    }

    public static MapData GetMapData(int mapID)
    {
        if (_mapDatas == null)
        {
            LoadMaps();
        }
        MapData map = null;
        // TryGetValue leaves map null for an unknown ID, and null is what the caller gets.
        _mapDatas.TryGetValue(mapID, out map);
        return map;
    }

    #endregion

    #region 武器 config/weapon: 编号,类型,重量,推荐,解锁等级  config/shopWeapon: 英雄编号,武器编号  config/waveLevelInfo: 武器编号,各强化等级战斗力倍数

    public static WeaponData GetWeaponData(int gunID)
    {
        if (_weaponDatas == null)
        {
            // Columns are ID, type kept as text, weight as an invariant float, then tuijian and
            // LevelLock as ints. A duplicate ID keeps the last row.
            _weaponDatas = new Dictionary<int, WeaponData>();
            foreach (string[] row in LoadTable("config/weapon"))
            {
                WeaponData weapon = new WeaponData();
                weapon.id = int.Parse(row[0]);
                weapon.weaponType = row[1];
                weapon.weight = ToFloat(row[2]);
                weapon.tuijian = int.Parse(row[3]);
                weapon.LevelLock = int.Parse(row[4]);
                _weaponDatas[weapon.id] = weapon;
            }
        }
        WeaponData result = null;
        _weaponDatas.TryGetValue(gunID, out result);
        return result;
    }

    public static Dictionary<int, ShopWeaponList> ShopWeapons
    {
        get
        {
            if (_shopWeapons == null)
            {
                _shopWeapons = new Dictionary<int, ShopWeaponList>();
                foreach (string[] row in LoadTable("config/shopWeapon"))
                {
                    ShopWeaponList list = new ShopWeaponList();
                    // A row holds the hero ID and then a space-separated list: "2,101 103 105"
                    // gives hero 2 the weapons 101, 103 and 105, in that order. A repeated hero ID
                    // keeps the last row.
                    list.weapons.AddRange(ToInts(row[1]));
                    _shopWeapons[int.Parse(row[0])] = list;
                }
            }
            return _shopWeapons;
        }
    }

    /// <summary>
    /// 英雄在商店里的武器，按商店顺序。
    /// </summary>
    public static List<WeaponData> GetCharacterWeaponData(int charID)
    {
        List<WeaponData> result = new List<WeaponData>();
        ShopWeaponList list = null;
        if (ShopWeapons.TryGetValue(charID, out list))
        {
            foreach (int gunID in list.weapons)
            {
                // An ID missing from the weapon table adds a null entry, so the result can contain
                // nulls. An unknown hero gives an empty list.
                result.Add(GetWeaponData(gunID));
            }
        }
        return result;
    }

    public static Dictionary<int, WaveLevelInfoClean> WaveLevelInfoDatas
    {
        get
        {
            if (_waveLevelInfoDatas == null)
            {
                _waveLevelInfoDatas = new Dictionary<int, WaveLevelInfoClean>();
                foreach (string[] row in LoadTable("config/waveLevelInfo"))
                {
                    WaveLevelInfoClean info = new WaveLevelInfoClean();
                    // The field is parsed as ints, one per upgrade level, in table order.
                    info.powerClean = ToInts(row[1]);
                    _waveLevelInfoDatas[int.Parse(row[0])] = info;
                }
            }
            return _waveLevelInfoDatas;
        }
    }

    #endregion

    #region 天赋 config/innate: 天赋编号,各级属性加成(从 0 级起),各级冷却秒数(从 0 级起)

    /// <summary>
    /// 天赋某一级的数据，没有这一级时返回 null（即已满级）。
    /// </summary>
    public static InnateData GetInnate(int innateID, int level)
    {
        if (_innateAdds == null)
        {
            _innateAdds = new Dictionary<int, float[]>();
            _innateCDs = new Dictionary<int, double[]>();
            foreach (string[] row in LoadTable("config/innate"))
            {
                // Add values are parsed as floats, and cooldowns as ints widened to double.
                // Example row "5,0.1 0.2 0.3,10 8 6": level 1 gives add 0.2 and cooldown 8. The
                // loop runs over the add count, so a row needs at least as many cooldowns as adds,
                // or indexing cds throws; extra cooldowns are dropped.
                string[] adds = row[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int[] cds = ToInts(row[2]);
                float[] addValues = new float[adds.Length];
                double[] cdValues = new double[cds.Length];
                for (int i = 0; i < adds.Length; i++)
                {
                    addValues[i] = ToFloat(adds[i]);
                    cdValues[i] = cds[i];
                }
                _innateAdds[int.Parse(row[0])] = addValues;
                _innateCDs[int.Parse(row[0])] = cdValues;
            }
        }
        float[] add = null;
        // A level equal to the array length means there is no next level: three values make levels
        // 0 to 2 valid, and level 3 returns null. An unknown innate ID also returns null.
        if (!_innateAdds.TryGetValue(innateID, out add) || level >= add.Length)
        {
            return null;
        }
        InnateData data = new InnateData();
        data.AddNumber = add[level];
        data.InnateCDTime = _innateCDs[innateID][level];
        return data;
    }

    #endregion

    #region 等级 config/level: 等级,升到下一级的经验,快速升级的钻石

    private static int[] GetLevelData(int level)
    {
        if (_levelDatas == null)
        {
            _levelDatas = new Dictionary<int, int[]>();
            foreach (string[] row in LoadTable("config/level"))
            {
                // Row "5,1200,30" maps level 5 to {1200, 30}: 1200 exp to reach level 6, or 30
                // diamonds to skip.
                _levelDatas[int.Parse(row[0])] = new int[] { int.Parse(row[1]), int.Parse(row[2]) };
            }
        }
        int[] data = null;
        _levelDatas.TryGetValue(level, out data);
        return data;
    }

    /// <summary>
    /// 从这一级升到下一级要的经验。满级（表中没有这一级）时为 int.MaxValue，不能再升。
    /// </summary>
    public static int GetLevelExp(int level)
    {
        int[] data = GetLevelData(level);
        // A level absent from the table, including one past the last row, yields int.MaxValue
        // instead of an index into null.
        return data == null ? int.MaxValue : data[0];
    }

    /// <summary>
    /// 从这一级快速升到下一级要的钻石。满级时为 int.MaxValue。
    /// </summary>
    public static int GetLevelDiamond(int level)
    {
        int[] data = GetLevelData(level);
        return data == null ? int.MaxValue : data[1];
    }

    #endregion

    #region 成就 config/achievement: 编号(ShowID*10+Level),ShowID,Level

    public static List<Achievement> AchievementList
    {
        get
        {
            if (_achievementList == null)
            {
                _achievementList = new List<Achievement>();
                foreach (string[] row in LoadTable("config/achievement"))
                {
                    Achievement achievement = new Achievement();
                    // Index is stored as given and is not checked against ShowID*10+Level. Row
                    // "32,3,2" gives ShowID 3 at level 2.
                    achievement.Index = int.Parse(row[0]);
                    achievement.ShowID = int.Parse(row[1]);
                    achievement.Level = int.Parse(row[2]);
                    _achievementList.Add(achievement);
                }
            }
            return _achievementList;
        }
    }

    public static Achievement GetAchievement(int index)
    {
        // A linear scan that returns the first match. A later duplicate Index is never returned,
        // and an unknown index gives null.
        foreach (Achievement item in AchievementList)
        {
            if (item.Index == index)
            {
                return item;
            }
        }
        return null;
    }

    #endregion

    #region 周排行奖励 config/rankGift: 起始名次,结束名次,钻石

    public static List<RankGiftData> RankGiftDatas
    {
        get
        {
            if (_rankGiftDatas == null)
            {
                _rankGiftDatas = new List<RankGiftData>();
                foreach (string[] row in LoadTable("config/rankGift"))
                {
                    // Expands each range into one entry per rank: rows "1,3,500" and "4,10,200"
                    // yield ten entries, ranks 1 to 3 at 500 and ranks 4 to 10 at 200. Index
                    // equals rank - 1 only when the ranges start at 1, appear in order and leave
                    // no gaps. A start above the end adds nothing.
                    for (int rank = int.Parse(row[0]); rank <= int.Parse(row[1]); rank++)
                    {
                        RankGiftData gift = new RankGiftData();
                        gift.diamond = int.Parse(row[2]);
                        _rankGiftDatas.Add(gift);
                    }
                }
            }
            return _rankGiftDatas;
        }
    }

    #endregion

    #region 充值 config/recharge: SDK名,各档价格(元),各档钻石,各档价格(元),各档金币

    /// <summary>
    /// SDK 的充值档位：[0] 各档价格（PayDiamondForGold），[1] 钻石数，[2] 价格（CommodityMoneyCh），[3] 金币数。
    /// 没有这个 SDK 时返回 null。
    /// </summary>
    public static List<int[]> GetRechargeData(string sdkName)
    {
        if (_rechargeDatas == null)
        {
            _rechargeDatas = new Dictionary<string, List<int[]>>();
            foreach (string[] row in LoadTable("config/recharge"))
            {
                List<int[]> arrays = new List<int[]>();
                // Columns 1 to 4 are kept in order as the four arrays. Row "Test,6 30,60 330,6
                // 30,600 3300" gives [0] = {6, 30} and [1] = {60, 330}. A row with fewer than five
                // fields throws.
                for (int i = 1; i <= 4; i++)
                {
                    arrays.Add(ToInts(row[i]));
                }
                _rechargeDatas[row[0]] = arrays;
            }
        }
        List<int[]> result = null;
        // Only the lookup key is trimmed. Stored names are the raw first field, so a table name
        // with surrounding spaces never matches.
        _rechargeDatas.TryGetValue(sdkName.Trim(), out result);
        return result;
    }

    #endregion

    #region 计费代码 config/charge: 首行 items,商品...；其余每行 支付渠道(IAPPlugin),各商品的计费代码

    // 商品为 "1"+档位（钻石）或 "0"+档位（金币）
    private static string[] ChargeCodes(string channel)
    {
        // The "items" row fills _chargeItems and every other row becomes a channel entry. Both
        // come from this one lazy load, which is why GetChargeID and GetChargeLevelData call
        // ChargeCodes before reading _chargeItems.
        if (_chargeIDs == null)
        {
            _chargeIDs = new Dictionary<string, string[]>();
            foreach (string[] row in LoadTable("config/charge"))
            {
                // Drops the key column: "StoreKit,p1,p2,p3" stores {p1, p2, p3} under "StoreKit".
                string[] values = new string[row.Length - 1];
                Array.Copy(row, 1, values, 0, values.Length);
                if (row[0] == "items")
                {
                    _chargeItems = values;
                }
                else
                {
                    _chargeIDs[row[0]] = values;
                }
            }
        }
        string[] codes = null;
        _chargeIDs.TryGetValue(channel, out codes);
        return codes;
    }

    /// <summary>
    /// 商品在支付渠道的计费代码，没有时为空字符串。
    /// </summary>
    public static string GetChargeID(string channel, string item)
    {
        string[] codes = ChargeCodes(channel);
        // Positions line up: with an items row "items,11,12,01" and a channel row "Test,a,b,c",
        // item "12" is index 1 and returns "b". A channel row shorter than the items row throws
        // for the items past its end.
        int index = Array.IndexOf(_chargeItems, item);
        if (codes == null || index < 0)
        {
            return string.Empty;
        }
        return codes[index];
    }

    /// <summary>
    /// 计费代码对应的商品，如 "13" 为第 3 档钻石，"02" 为第 2 档金币。没有时为空字符串。
    /// </summary>
    public static string GetChargeLevelData(string channel, string code)
    {
        int index = GetChargeListIndex(channel, code);
        // The reverse of GetChargeID: the code's position in the channel row picks the item key,
        // so "b" above maps back to "12". A code that appears twice resolves to its first
        // position.
        return index < 0 ? string.Empty : _chargeItems[index];
    }

    /// <summary>
    /// 计费代码在渠道商品列表中的位置（ShopDesc 文本的键），没有时为 -1。
    /// </summary>
    public static int GetChargeListIndex(string channel, string code)
    {
        string[] codes = ChargeCodes(channel);
        // Array.IndexOf gives the first match or -1, and an unknown channel also gives -1.
        return codes == null ? -1 : Array.IndexOf(codes, code);
    }

    #endregion

    /// <summary>
    /// 本地附加内容，本版本没有。
    /// </summary>
    public static List<LocalContentData> LocalContents
    {
        get
        {
            // Created empty on first use and never filled from a table, so the list holds only
            // what callers add to it.
            if (_localContents == null)
            {
                _localContents = new List<LocalContentData>();
            }
            return _localContents;
        }
    }
}
