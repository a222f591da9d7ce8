/*
 * Holds the whole persistent player profile as one XML-serializable object reached through the
 * lazily loaded static Instance: currency, account and per-hero levels, guns, items, innates,
 * maps, guides and many flags. LoadData picks a save file, deserializes it or builds a fresh
 * profile, and starts a shared 2000 ms timer. Currency, guide and gun changes call SaveData, which
 * only marks a save as pending; saveTimerHandler later writes the file through
 * EncryptAndSerialize. Gold, diamond and level live at runtime in ObscuredInt fields; setNewCoins
 * copies them into the plain serialized fields just before writing, and setObsValue copies them
 * back. A separate backup file keeps the gold and diamond totals.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// This is the data need to be saved
/// </summary>
/// 
[Serializable]
public class PlayerStoreData
{
    /// <summary>
    /// 给客户端通知系统定义委托
    /// </summary>
    public event OnPlayerValueChanged onExpChanged;
    /// <summary>
    /// Raised by the Level setter with the new value. Handlers run inside the setter, so AddExp's
    /// loop raises it once for every level gained.
    /// </summary>
    public event OnPlayerValueChanged onLevelChanged;
    /// <summary>
    /// Raised by setGold with the new total after each change of a non-Null type; the Null
    /// assignment path never raises it.
    /// </summary>
    public event OnPlayerValueChanged onGoldChanged;
    /// <summary>
    /// Raised by setDiamond with the new total, under the same rule as onGoldChanged.
    /// </summary>
    public event OnPlayerValueChanged onDiamondChanged;

    /// <summary>
    /// Single timer shared by every instance, created by the first LoadData. SaveData dereferences
    /// it, so Instance must have been read at least once before any save is requested.
    /// </summary>
    private static VelteLix.Timer _saveTimer;
    private static int _countTimer = 0;
    private static bool savaDataFlag;
    /// <summary>
    /// Gold and diamond totals mirrored to their own file. setGold and setDiamond write into it on
    /// every non-Null change, so it has to be non-null before those calls; LoadData creates a new
    /// one for a fresh profile.
    /// </summary>
    public static BackUpMoney backUpMoneyData = null;

    /// <summary>
    /// Serialized experience toward the next account level. The Exp property wraps it and raises
    /// onExpChanged.
    /// </summary>
    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int exp;

    /// <summary>
    /// Serialized copy of the account level. At runtime the value lives in levelbsInt; this field
    /// is refreshed from it by setNewCoins before each write and read back by setObsValue.
    /// </summary>
    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int level = 1;
    /// <summary>
    /// Reads and writes the ObscuredInt levelbsInt, not the serialized level field. Every
    /// assignment raises onLevelChanged, even when the value does not change.
    /// </summary>
    [XmlIgnore]
    public int Level {
        get {
            return (int)levelbsInt;
        }
        set {
            levelbsInt = value;
            if (onLevelChanged != null)
            {
                onLevelChanged(value);
            }
        }
    }
    /// <summary>
    /// Unlike the per-hero experience setters, this one does not clamp. AddExp keeps it below the
    /// current level's requirement by subtracting each level cost it pays.
    /// </summary>
    [XmlIgnore]
    public int Exp {
        get {
            return this.exp;
        }
        set {
            this.exp = value;
            if (onExpChanged != null) {
                onExpChanged(value);
            }
        }
    }

    /// <summary>
    /// Highest account level reached so far. SetMaxLevel raises it through the MaxLevel property.
    /// </summary>
    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int maxLevel = 1;

    /// <summary>
    /// Reports a level-up to Counter only when the new value is higher than the stored one and
    /// Instance is non-null. The field is assigned afterwards, so the comparison still sees the old
    /// value. Reading Instance here runs LoadData if no profile is loaded yet.
    /// </summary>
    [XmlIgnore]
    public int MaxLevel {
        get {
            return maxLevel;
        }
        set {
            Debug.Log("maxLevel is changed");
            if (value > maxLevel && PlayerStoreData.Instance != null) {
                Counter.OnCharLvlup(value);
            }
            this.maxLevel = value;
        }
    }

    /// <summary>
    /// Experience of hero 1. addHeroExp and addHeroLevel change it through CokenExp while that hero
    /// is selected.
    /// </summary>
    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int cokenExp;

    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int cokenLevel = 1;

    /// <summary>
    /// Plain setter with a log line. addHeroLevel and addHeroLevelFast add one each time the
    /// account levels up while hero 1 is selected.
    /// </summary>
    [XmlIgnore]
    public int CokenLevel {
        get {
            return cokenLevel;
        }
        set {
            Debug.Log("cokenLevel is changed");
            cokenLevel = value;
        }
    }

    /// <summary>
    /// Clamps negative values to 0. When addHeroLevel subtracts a level cost larger than the hero's
    /// stored experience, the result is 0 rather than a debt: stored 30, cost 100, result 0.
    /// </summary>
    [XmlIgnore]
    public int CokenExp {
        get {
            return this.cokenExp;
        }
        set {
            if (value < 0) {
                value = 0;
            }
            this.cokenExp = value;
        }
    }

    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int bernardLevel = 1;

    /// <summary>
    /// Level of hero 3. The switches in addHeroLevel and addHeroLevelFast map selectedCharID 3 to
    /// these fields.
    /// </summary>
    [XmlIgnore]
    public int BernardLevel {
        get {
            return bernardLevel;
        }
        set {
            Debug.Log("bernardLevel is changed");
            bernardLevel = value;
        }
    }

    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int bernardExp;

    /// <summary>
    /// Same clamp to 0 as CokenExp, applied to hero 3's experience.
    /// </summary>
    [XmlIgnore]
    public int BernardExp {
        get {
            return this.bernardExp;
        }
        set {
            if (value < 0) {
                value = 0;
            }
            this.bernardExp = value;
        }
    }

    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int royLevel = 1;

    /// <summary>
    /// Level of hero 2. Selected ID 2 maps to the Roy fields, not the Bernard ones.
    /// </summary>
    [XmlIgnore]
    public int RoyLevel {
        get {
            return royLevel;
        }
        set {
            Debug.Log("royLevel is changed");
            royLevel = value;
        }
    }

    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int royExp;

    /// <summary>
    /// Clamps negative results to 0 for hero 2. For example, 40 minus a level cost of 70 stores 0.
    /// </summary>
    [XmlIgnore]
    public int RoyExp {
        get {
            return this.royExp;
        }
        set {
            if (value < 0) {
                value = 0;
            }
            this.royExp = value;
        }
    }

    [XmlAttribute]
    [Obsolete("Use Level Instead (for other class)")]
    public int rubyLevel = 1;

    /// <summary>
    /// Level of hero 4, the last ID that the per-hero switches recognise.
    /// </summary>
    [XmlIgnore]
    public int RubyLevel {
        get {
            return rubyLevel;
        }
        set {
            Debug.Log("rubyLevel is changed");
            rubyLevel = value;
        }
    }

    [XmlAttribute]
    [Obsolete("Use Exp Instead (for other class)")]
    public int rubyExp;

    /// <summary>
    /// Clamps to 0 like the other hero experience setters, here for hero 4.
    /// </summary>
    [XmlIgnore]
    public int RubyExp {
        get {
            return this.rubyExp;
        }
        set {
            if (value < 0) {
                value = 0;
            }
            this.rubyExp = value;
        }
    }

    /// <summary>
    /// Serialized diamond count. The runtime value is diamondObsInt; setNewCoins fills this field
    /// before each write, and setObsValue reads it back.
    /// </summary>
    [XmlAttribute]
    public int diamond;

    /// <summary>
    /// Serialized gold count, kept in step with goldObsInt only at save time by setNewCoins.
    /// </summary>
    [XmlAttribute]
    public int gold;

    [XmlAttribute]
    public bool endlessModeUnlocked;

    [XmlAttribute]
    public int dailyChargeMoney;

    [XmlAttribute]
    public string cryptgold = string.Empty;

    [XmlAttribute]
    public string cryptdiamond = string.Empty;

    /// <summary>
    /// Read-only view of goldObsInt. In this class, changes go through setGold.
    /// </summary>
    [XmlIgnore]
    public int Gold {
        get { return (int)goldObsInt;}
    }

    /// <summary>
    /// Read-only view of diamondObsInt. In this class, changes go through setDiamond.
    /// </summary>
    [XmlIgnore]
    public int Diamond {
        get { return (int)diamondObsInt; }
    }
  
    
    /// <summary>
    /// Fraction of the current level's requirement: 50 exp against a requirement of 200 gives 0.25.
    /// With float division, a requirement of 0 gives Infinity, or NaN when Exp is also 0.
    /// </summary>
    [XmlIgnore]
    public float ExpPercentage {
        get {
            return (float)this.Exp / (float)StaticGameData.GetLevelExp(this.Level);
        }
    }

    /// <summary>
    /// 1-based hero ID. SelectedChar indexes charData with it minus one, and the per-hero switches
    /// recognise only IDs 1 to 4.
    /// </summary>
    [XmlAttribute]
    public int selectedCharID = 1;

    /// <summary>
    /// Relies on charData being laid out by ID in slot charID-1, as initCharData builds it. ID 1
    /// reads charData[0].
    /// </summary>
    [XmlIgnore]
    public CharacterStoreData SelectedChar {
        get {
            return charData[this.selectedCharID - 1];
        }
    }

    /// <summary>
    /// Searches by the stored charID instead of by position. Returns null when no slot matches.
    /// </summary>
    public CharacterStoreData getCharData(int charID) {
        for (int i = 0; i < this.charData.Length; i++) {
            if (this.charData[i].charID == charID)
                return this.charData[i];
        }
        return null;
    }

    [XmlAttribute]
    public string playerName = string.Empty;

    [XmlAttribute]
    public string nickName = string.Empty;

    [XmlAttribute]
    public string heroNickName = string.Empty;

    [XmlAttribute]
    public string lastSignTime = string.Empty;

    [XmlAttribute]
    public string threeSixtyGiftGetTime = string.Empty;

    [XmlAttribute]
    public string dailyChargeLastTime = string.Empty;

    /// <summary>
    /// 是否是第一次进入游戏
    /// </summary>
    [XmlAttribute]
    public bool firstPlayGame = true;

    [XmlAttribute]
    public int latestShowUnlockAlertSceneID = 1;

    /// <summary>
    /// Six flags, all false for a new profile. The array itself is stored as an XML attribute
    /// value.
    /// </summary>
    [XmlAttribute]
    public bool[] AddUpGetPrizeStates = new bool[6];

    [XmlAttribute]
    public bool[] PrizeHaveOrNo = new bool[6];

    [XmlAttribute]
    public int LocateItem = -1;
    
    [XmlAttribute]
    public bool CanCreateBoxWeapon = true;
   
    
    [XmlAttribute]
    public int FirstPlayBattleTime = 45;
  

    [XmlAttribute]
    public byte specSignCount;
    
    [XmlAttribute]
    public int maxFinishedMapID;

    [XmlAttribute]
    [HideInInspector]
    public int maxFinishedMapIDForSelectLevel;

    /// <summary>
    /// Lists and objects without XmlAttribute are written by XmlSerializer as child elements.
    /// </summary>
    public List<int> UnLockMapIDs = new List<int>();

    public List<int> morGameIDList = new List<int>();

    /// <summary>
    /// Equipment slots holding item IDs, with -1 marking an empty slot. A new profile gets three
    /// slots, and LoadData pads a loaded two-slot array to three.
    /// </summary>
    [XmlAttribute]
    public int[] itemPackage;

    [XmlAttribute]
    public bool HasFirstCharge = false;

    [XmlAttribute]
    public bool OverExperiencePlayGame = false;

    [XmlAttribute]
    public bool PrizeLingQuState = false;

    [XmlAttribute]
    public bool PrizeLingQuSixtyState = false;

    [XmlAttribute]
    public int ShouChongGiftType = 0;

    [XmlAttribute]
    public bool SelectLevelState = false;

    [XmlAttribute]
    public int CumulaRecharge = 0;

    [XmlAttribute]
    public int CumulaFinal = 0;

    [XmlAttribute]
    public int getLianXuGain = 0;

    [XmlAttribute]
    public bool HasDownloadExtendPackage = false;

    [XmlAttribute]
    public bool HasDownloadNewPackage = false;

    [XmlAttribute]
    public bool EndlessHasUnlock = false;

    [XmlAttribute]
    public bool AssignSceneUnLock;
    
    [XmlAttribute]
    public int ChallengeEndlessTimes = 0;
    

    [XmlAttribute]
    public int EndlessTimesToday = 0;

    /// <summary>
    /// 是否关闭新任务标识
    /// </summary>
    [XmlAttribute]
    public bool isNewTask;
    /// <summary>
    /// 是否关闭礼包任务标识
    /// </summary>
    [XmlAttribute]
    public bool isGiftTask;
    /// <summary>
    /// 有待领取的成就任务个数
    /// </summary>
    [XmlAttribute]
    public int isNewAchieveNum;

    [XmlAttribute]
    public bool isYiJiaoRecharge = false;

    [XmlAttribute]
    public bool isFirstGetLoginGift = true;
    [XmlAttribute]
    public bool isFirstLoginGiftClose = false;

    [XmlAttribute]
    public int FirstPlayTryGunID = 1001;


    [XmlAttribute]
    public int FirstPlayBuyGunID = 1001;

    [XmlAttribute]
    public bool haveDuiHuanGift = false;

    [XmlAttribute]
    public bool loadSceneFirstFlag = false;
    [XmlAttribute]
    public bool loadSceneFlag = false;
    [XmlAttribute]
    public int loadSceneID = 1;
    [XmlAttribute]
    public int loadSceneCount = 1;
    [XmlAttribute]
    public string loadSceneFirstVersion = "0";
    [XmlAttribute]
    public string loadSceneVersion = "0";

    [XmlAttribute]
    public bool installSceneFlag = false;

    [XmlAttribute]
    public string LastLuckyWheelDay = string.Empty;

    [XmlAttribute]
    public int LastDayLuckyWheelCount = 0;

    [XmlAttribute]
    public bool tuiSongBuyMoney = false;

    [XmlAttribute]
    public bool isFinish = false;

    [XmlAttribute]
    public bool initFightRank = false;

    [XmlAttribute]
    public long updateFightRankTime;

    [XmlAttribute]
    public int playerLastFightRank = 10001;

    public VelteLix.FightRankData playerFightRank;

    [XmlAttribute]
    public string getEndLessGiftLastTime = string.Empty;

    [XmlAttribute]
    public string iosPayID = string.Empty;

    [XmlAttribute]
    public string iosDeviceID = string.Empty;

        /// <summary>
        /// Runtime gold held as an ObscuredInt. The Gold property reads it; setGold and setObsValue
        /// write it.
        /// </summary>
        public ObscuredInt goldObsInt = 0;
        /// <summary>
        /// Runtime diamonds, read by Diamond and written by setDiamond and setObsValue.
        /// </summary>
        public ObscuredInt diamondObsInt = 0;
        /// <summary>
        /// Runtime account level behind the Level property. It starts at 1 like the serialized
        /// level field.
        /// </summary>
        public ObscuredInt levelbsInt = 1;

    public GameSetting settings;

    /// <summary>
    /// Hero slots indexed by charID-1. initCharData allocates 30 of them.
    /// </summary>
    public CharacterStoreData[] charData;

    /// <summary>
    /// Flat list of unlocked maps with their stars and best times. MapAccess groups these same
    /// objects by scene.
    /// </summary>
    public List<MapStoreData> mapData;

    public TaskStoreData taskData;

    public AchieveStoreData achieveData;

    public DailyTaskStoreData dailyTaskData;

    public string nextInnateCD;

    public List<CharacterInnateData> innateList;

    public List<CharacterInnateData> cokenInnateList;

    public List<CharacterInnateData> royInnateList;

    public List<CharacterInnateData> bernardInnateList;

    public List<CharacterInnateData> rubyInnateList;

    public List<CharacterArmData> gunPack;

    public List<CharacterItemData> itemsList;

    public List<GuideIdentifier> guideIdentifierList;
    /// <summary>
    /// IDs of guides not yet run. A new profile starts with 0 through 11, and RunGuide removes each
    /// one as it runs.
    /// </summary>
    public List<int> remainGuides;

    /// <summary>
    /// Checked by HasLoadingInfo. It is empty for a new profile.
    /// </summary>
    public List<int> avaliableLoadingInfoIDs;

    public int CurrentID;

    public int EnterBattleCount;
    public int EnterStartCount;

    public int AlertYiJiaoGiftCount;

    public bool AutoFire = true;


    
    /// <summary>
    /// Private, so XmlSerializer skips it. It is rebuilt from mapData on first use after each load.
    /// </summary>
    private Dictionary<int, List<MapStoreData>> mapAccess;

    /// <summary>
    /// Groups mapData by MapData.GetSceneID on first access and keeps the result. After that, new
    /// maps must be added to both mapData and this cache, as UnlockMap does; an entry added only to
    /// mapData is invisible to IsMapAccessable and IsMapFinished.
    /// </summary>
    private Dictionary<int, List<MapStoreData>> MapAccess {
        get {
            if (mapAccess == null) {
                mapAccess = new Dictionary<int, List<MapStoreData>>();
                foreach (var elem in mapData) {
                    int sceneId = MapData.GetSceneID(elem.mapID);
                    if (!mapAccess.ContainsKey(sceneId)) {
                        mapAccess.Add(sceneId, new List<MapStoreData>());
                    }
                    mapAccess[sceneId].Add(elem);
                }
            }
            return mapAccess;
        }
    }

    /// <summary>
    /// Schedules a save instead of writing one. It marks a save as pending, zeroes the frame
    /// counter, and restarts or starts the 2000 ms timer. saveTimerHandler writes the file later,
    /// so several calls in quick succession end in one write.
    /// </summary>
    public void SaveData()
    {
        // saveTimerHandler writes only once frameCount halved exceeds 6, that is at 14 or more, so
        // zeroing it here delays the write.
        VelteLix.GameData.frameCount = 0;
        VelteLix.GameData.saveCheck = true;
        if (_saveTimer.running)
        {
            _saveTimer.reset();
        }
        else
        {
            _saveTimer.start();
        } 
    }



    /// <summary>
    /// Applies a signed gold delta: positive adds, negative spends. Spending types 1 to 15 report
    /// the absolute amount to the Android activity's consume method, and reward types to its give
    /// method. Guide and Pay report nothing. ConsumptionType.Null instead assigns the total
    /// directly, with no event, backup update or save; LoadData uses this for starting values and
    /// for repairing negative totals.
    /// </summary>
    public void  setGold(int goldNum,ConsumptionType consumptionType,string typeName)
    {
        if (consumptionType == ConsumptionType.BuyWeapon ||
            consumptionType == ConsumptionType.BuyTryOutWeapon ||
            consumptionType == ConsumptionType.BuyPushWeapon ||
            consumptionType == ConsumptionType.BuySenceWeapon || 
            consumptionType == ConsumptionType.BuySelectLevelWeapon || 
            consumptionType == ConsumptionType.UpgradeWeapon ||
            consumptionType == ConsumptionType.BuyItem ||
            consumptionType == ConsumptionType.BuySenceItem || 
            consumptionType == ConsumptionType.UpgradeInnate || 
            consumptionType == ConsumptionType.BuyGiftPackage ||
            consumptionType == ConsumptionType.UnlockPlayer || 
            consumptionType == ConsumptionType.UnlockMap ||
            consumptionType == ConsumptionType.UpLevelQuick ||
            consumptionType == ConsumptionType.Born ||
            consumptionType == ConsumptionType.SlotMachine)
        {
            // Gets the current activity through UnityPlayer's static field. The using blocks
            // dispose both Java references once the call returns.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The amount is sent as a positive number whatever the sign of goldNum, so -50
                    // and 50 both send 50. The label is typeName plus a currency suffix.
                    jo.Call("consume", goldNum > 0 ? goldNum : -1 * goldNum, typeName + "_金币");
                }
            }
        }

        if (consumptionType == ConsumptionType.SlotMachineGive ||
            consumptionType == ConsumptionType.GiveFirstGift ||
            consumptionType == ConsumptionType.Achievement ||
            consumptionType == ConsumptionType.DailyTask || 
            consumptionType == ConsumptionType.DailySign ||
            consumptionType == ConsumptionType.RankList ||
            consumptionType == ConsumptionType.DownLoad ||
            consumptionType == ConsumptionType.Endless ||
            consumptionType == ConsumptionType.FinishBattleScene ||
            consumptionType == ConsumptionType.GiveBattleScene ||
            consumptionType == ConsumptionType.DuiHuanMa)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Reward path: it sends the same absolute amount and label format as the
                    // consume branch, but to the give method.
                    jo.Call("give", goldNum > 0 ? goldNum : -1 * goldNum, typeName + "_金币");
                }
            }
        }

        // Null replaces the value: setGold(500, Null, ...) leaves 500 regardless of the old total.
        if (consumptionType == ConsumptionType.Null) {//设置初值
            goldObsInt = goldNum;
        } else {
            // Adds the signed delta, so a total of 300 with goldNum -120 becomes 180. A spend
            // larger than the total leaves a negative value, which LoadData resets to 0 on the
            // next load.
            goldObsInt += goldNum;
            // The backup keeps the new total.
            PlayerStoreData.backUpMoneyData.Glod = goldObsInt;
            if (onGoldChanged != null)
            {
                onGoldChanged(goldObsInt);
            }
            // Only the non-Null path schedules a write, so assigning with Null alone never reaches
            // the disk.
            SaveData();
        }
    }

    /// <summary>
    /// Mirrors setGold for diamonds. It uses the same consume and give grouping and the same
    /// Null-means-assign rule, and it also logs its arguments.
    /// </summary>
    public void  setDiamond(int diamondNum, ConsumptionType consumptionType, string typeName)
    {
        Debug.Log("diamondNum: " + diamondNum + "      consumptionType:" + consumptionType + "       typeName:" + typeName);
        if (consumptionType == ConsumptionType.BuyWeapon || 
            consumptionType == ConsumptionType.BuyTryOutWeapon ||
            consumptionType == ConsumptionType.BuyPushWeapon ||
            consumptionType == ConsumptionType.BuySenceWeapon || 
            consumptionType == ConsumptionType.BuySelectLevelWeapon ||
            consumptionType == ConsumptionType.UpgradeWeapon ||
            consumptionType == ConsumptionType.BuyItem || 
            consumptionType == ConsumptionType.BuySenceItem ||
            consumptionType == ConsumptionType.UpgradeInnate ||
            consumptionType == ConsumptionType.BuyGiftPackage || 
            consumptionType == ConsumptionType.UnlockPlayer ||
            consumptionType == ConsumptionType.UnlockMap || 
            consumptionType == ConsumptionType.UpLevelQuick ||
            consumptionType == ConsumptionType.Born || 
            consumptionType == ConsumptionType.SlotMachine
            )
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Same absolute-value rule as for gold: a cost passed as -120 is reported as
                    // 120, labelled with a diamond suffix.
                    jo.Call("consume", diamondNum > 0 ? diamondNum : -1 * diamondNum, typeName + "_钻石");
                }
            }
        }

        if (consumptionType == ConsumptionType.SlotMachineGive ||
            consumptionType == ConsumptionType.GiveFirstGift ||
            consumptionType == ConsumptionType.Achievement || 
            consumptionType == ConsumptionType.DailyTask ||
            consumptionType == ConsumptionType.DailySign ||
            consumptionType == ConsumptionType.RankList || 
            consumptionType == ConsumptionType.DownLoad ||
            consumptionType == ConsumptionType.Endless ||
            consumptionType == ConsumptionType.FinishBattleScene ||
            consumptionType == ConsumptionType.GiveBattleScene ||
            consumptionType == ConsumptionType.DuiHuanMa)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("give", diamondNum > 0 ? diamondNum : -1 * diamondNum, typeName + "_钻石");
                }
            }
        }

        if (consumptionType == ConsumptionType.Null)
        {//设置初值
            // Direct assignment used for starting diamonds and for repairing a negative loaded
            // value.
            diamondObsInt = diamondNum;
        }
        else
        {
            // fastLevel calls this with a negative cost, so 500 diamonds minus a price of 120
            // leaves 380.
            diamondObsInt += diamondNum;
            // The diamond backup likewise holds the new total.
            PlayerStoreData.backUpMoneyData.Diamond = diamondObsInt;
            if (onDiamondChanged != null)
            {
                onDiamondChanged(diamondObsInt);
            }
            // Schedules the debounced write after the backup has been updated and listeners have
            // been told.
            SaveData();
        }
    }

    /// <summary>
    /// 文件保存的路径
    /// </summary>
    public static string FilePath { get { return Application.persistentDataPath + "/PlayerData" + VelteLix.GameData.Version + ".xml"; } }
    /// <summary>
    /// 备份的金币和钻石的路径
    /// </summary>
    public static string BackUpMoneyFliePath { get { return Application.persistentDataPath + "/BackUpMoneyData.xml"; } }

    /// <summary>
    /// Backing field of the singleton. If LoadData throws before it is assigned, it stays null,
    /// Instance returns null, and the next read of Instance tries to load again.
    /// </summary>
    private static PlayerStoreData m_StoredData;
    /// <summary>
    /// Lazy singleton: the first read runs LoadData, which also starts the save timer.
    /// </summary>
    public static PlayerStoreData Instance {
        get {
            if (m_StoredData == null) {
                LoadData();
            }
            return PlayerStoreData.m_StoredData;
        }
    }

    /// <summary>
    /// Classifies currency changes. setGold and setDiamond report types 1 to 15 as consumption and
    /// 16 to 25 plus 27 as gifts. Null, Guide and Pay report nothing, and Null also switches those
    /// methods to direct assignment.
    /// </summary>
    public enum ConsumptionType
    {
        Null = 0,//无消费
        BuyWeapon = 1,//购买/抽取武器（文本memo.枪械名称+购买/抽取）
        BuyTryOutWeapon = 2,//购买试用武器（文本memo.枪械名称+购买试用）
        BuyPushWeapon = 3,//ion推送促销礼包（文本memo.好运商城+推送促销礼包）
        BuySenceWeapon = 4,//场景商城购买武器（文本memo.枪械名称+购买）
        BuySelectLevelWeapon = 5,//选关商城购武器（文本memo.枪械名称+购买）
        UpgradeWeapon = 6,//升级武器（文本memo.枪械名称+升级）
        BuyItem = 7,//购买道具（文本memo.道具名称+购买）
        BuySenceItem = 8,//场景商城购买道具（文本memo.道具名称+购买）
        UpgradeInnate = 9,//升级天赋（文本memo.天赋名称+升级）
        BuyGiftPackage = 10,//购买礼包（文本memo.限时礼包+购买）
        UnlockPlayer = 11,//解锁英雄（文本memo.英雄名称+解锁）
        UnlockMap = 12,//解锁关卡（文本memo.场景名称+解锁）
        UpLevelQuick = 13,//快速升级英雄（文本memo.快速升级英雄+用户名称）
        Born = 14,//复活（文本memo.付费复活）
        SlotMachine = 15,//老虎机（文本memo.老虎机）
        SlotMachineGive = 16,//老虎机赠送（文本memo.每日赠送+天数）
        GiveFirstGift = 17,//新手8天豪华大礼包（文本memo.新手X天豪华大礼包#DAY）
        Achievement = 18,//成就任务<式>（文本memo.成就任务#成就ID）
        DailyTask = 19,//每日任务<式>（文本memo.每日任务）
        DailySign = 20,//每日签到<式>（文本memo.每日签到）
        RankList = 21,//排行榜<式>（文本memo.排行[rank]#金币）
        DownLoad = 22,//下载得新手礼包<式>（文本memo.下载得新手礼包）
        Endless = 23,//通关无尽模式<式>（文本memo.通关无尽模式#15）
        FinishBattleScene = 24,//首次通关副本<式>（文本memo.副本名称）
        GiveBattleScene = 25,//通关副本额外赠送<式>（文本memo.副本名称+[achieve]通关额外赠送）
        Guide = 26,//教学<式>（文本memo.教学#guideid     例如 教学#5 ；教学#8）
        DuiHuanMa = 27,//兑换码
        Pay = 28,
    }

    //读档
    private static void LoadData() {
        // Every exception is logged and swallowed, so a failure anywhere below leaves whatever
        // m_StoredData held at that moment.
        try {
            // Make sure we only have one timer
            if (_saveTimer == null) {
                // Created only when missing; later LoadData calls reuse the same timer and just
                // start it again.
                _saveTimer = new VelteLix.Timer(2000);
                _saveTimer.addEventListener(VelteLix.Events.TIMER, saveTimerHandler);
            }
            _saveTimer.start();

            // Local text content is registered before the profile is read, and only when the table
            // is non-null.
            List<LocalContentData> localStrings = StaticGameData.LocalContents;
            if(localStrings != null)
            {
                CommonFunction.AddLocalContent(localStrings);
            }
            
            Debug.Log("读取配置文件.");
            string savePath = string.Empty;
            // Matches every PlayerData*.xml in the persistent folder. Because FilePath includes
            // the game version, files from several versions can sit side by side.
            string[] files = Directory.GetFiles(Application.persistentDataPath, "PlayerData*.xml");
            
            // Prefers the path that EncryptAndSerialize last wrote successfully, stored under the
            // PlayerPrefs key PlayerData. It must equal one of the full paths returned by
            // Directory.GetFiles exactly; otherwise the last file in the list is used.
            if (PlayerPrefs.GetString("PlayerData") != null) {
                if (files.Length > 0) {
                    for(int i = 0;i < files.Length;i++)
                    {
                        if (files[i].Equals( PlayerPrefs.GetString("PlayerData")))
                        {
                            savePath = PlayerPrefs.GetString("PlayerData");
                            break;
                        }
                    }

                    if(savePath.Equals(string.Empty))
                    {
                        savePath = files[files.Length - 1];
                    }
                }
            }
            else if (files.Length > 0)
            {
                savePath = files[files.Length - 1];
            }
            // With no files, savePath stays empty and File.Exists fails, which leaves m_StoredData
            // null and leads to a fresh profile below.
            if (File.Exists(savePath)) {
                // A throw from this call skips the rest of the try block, including the
                // fresh-profile branch.
                m_StoredData = LoadStoredDataManager.DecryptAndDeserialize(savePath);
                Debug.Log("读取配置文件成功.");
                if (m_StoredData.Diamond != backUpMoneyData.Diamond)
                { 
                }
                if (m_StoredData.Gold != backUpMoneyData.Glod)
                { 
                }
                //只有当存档中第一次下载场景的版本号和当前游戏版本号不一致时修改下载场景的标志位false
                if (m_StoredData.loadSceneFirstVersion != VelteLix.GameData.Version)
                {
                    // Clears the scene download flags and resets the scene ID and count to 1 when
                    // the saved download version differs from the running game version.
                    Debug.Log("当前场景版本不是最新版本，修改下载版本标志位为false，提示需要下载版本2");
                    m_StoredData.loadSceneFirstFlag = false;
                    m_StoredData.loadSceneFlag = false;
                    m_StoredData.loadSceneID = 1;
                    m_StoredData.loadSceneCount = 1;
                }
                //修改为版本1之后，提示需要下载
                if (m_StoredData.loadSceneFirstVersion == "0")
                {
                    // A save still marked "0" is stamped "1". Unless the game version is itself
                    // "0", the block above has already reset the same flags, so here the version
                    // stamp is what changes.
                    m_StoredData.loadSceneFirstVersion = "1";
                    m_StoredData.loadSceneFirstFlag = false;
                    m_StoredData.loadSceneFlag = false;
                    m_StoredData.loadSceneID = 1;
                    m_StoredData.loadSceneCount = 1;
                }
                // Negative loaded totals are reset to 0 through Null, which assigns without
                // reporting, backing up or saving.
                if (m_StoredData.Diamond < 0) {
                    m_StoredData.setDiamond(0, ConsumptionType.Null, string.Empty);
                }
                if (m_StoredData.Gold < 0) {
                    m_StoredData.setGold(0, ConsumptionType.Null, string.Empty);
                }
            }

            Debug.Log("FilePath:" + FilePath + " m_StoredData:" + m_StoredData);
            // Runs when no file existed or deserialization returned null.
            if (m_StoredData == null) {
                Debug.Log("读取配置文件失败或第一次进入游戏,重新开始.");
                // A fresh profile gets a new backup object, because setGold and setDiamond write
                // into it on later changes.
                backUpMoneyData = new BackUpMoney();
                m_StoredData = new PlayerStoreData();
                // Hero slots come from the Char template. initCharData returns null if reading the
                // template fails.
                m_StoredData.charData = initCharData();
                // Three equipment slots: the first is preset to an item ID and the other two are
                // empty (-1).
                m_StoredData.itemPackage = new int[3];
                m_StoredData.itemPackage[0] = 2019;
                m_StoredData.itemPackage[1] = -1;
                m_StoredData.itemPackage[2] = -1;
                m_StoredData.settings = new GameSetting();
                m_StoredData.innateList = new List<CharacterInnateData>();
                m_StoredData.itemsList = new List<CharacterItemData>();
                m_StoredData.mapData = new List<MapStoreData>();
                
                // Default map
                m_StoredData.mapData.Add(new MapStoreData(101, 0, 0));

                m_StoredData.taskData = new TaskStoreData();
                m_StoredData.achieveData = new AchieveStoreData();
                m_StoredData.dailyTaskData = new DailyTaskStoreData();
                m_StoredData.gunPack = new List<CharacterArmData>();
                // The starting gun pack holds the default gun as an owned entry, since its third
                // constructor argument is 0 like BuyGun's.
                m_StoredData.gunPack.Add(new CharacterArmData(VelteLix.GameConstants.DefaultGunID, 0, 0));
                // Starting currency is assigned through Null, so nothing is reported or saved
                // until some later change schedules a save.
                m_StoredData.setDiamond(CommonFunction.GetInitDiamond(), ConsumptionType.Null, string.Empty);
                m_StoredData.setGold(CommonFunction.GetInitGold(), ConsumptionType.Null, string.Empty);
                m_StoredData.loadSceneFirstVersion = "1";
                Debug.Log("FilePath:" + FilePath + " Diamond:" + m_StoredData.Diamond);

                m_StoredData.loadSceneFlag = false;
                m_StoredData.remainGuides = new List<int>();
                // Guides 0 to 11 start as pending.
                for(int i=0;i<12;i++)
                {
                    m_StoredData.remainGuides.Add(i);
                }
                m_StoredData.avaliableLoadingInfoIDs = new List<int>();
                m_StoredData.UnLockMapIDs = new List<int>();
            }

            // m_StoredData is already set here, so reading Instance does not reload. A two-slot
            // itemPackage is padded with -1 to three slots, so code indexing slot 2 stays in
            // range; a null itemPackage throws here and is caught below.
            if (PlayerStoreData.Instance.itemPackage.Length.Equals(2))
            {
                List<int> itemPages = PlayerStoreData.Instance.itemPackage.ToList();
                itemPages.Add(-1);
                PlayerStoreData.Instance.itemPackage = itemPages.ToArray();
            }

        }
        catch(Exception e) {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Builds 30 empty hero slots. For each child of the Char resource's root element, it fills the
    /// slot at CharID-1 with name, gun, trial gun, lock state and unlock cost, and slots the
    /// template omits stay default. A missing attribute, a CharID outside 1 to 30, or unreadable
    /// XML is logged and makes the method return null.
    /// </summary>
    private static CharacterStoreData[] initCharData() {
        try {
            XmlDocument xml;

            // Prepending string.Empty turns a null resource into an empty string, which LoadXml
            // then rejects with an exception.
            string strXml = string.Empty + SceneTools.LoadResources("Char");
            xml = new XmlDocument();
            // With no resolver, parsing does not fetch external DTDs or entities.
            xml.XmlResolver = null;
            xml.LoadXml(strXml);

            List<CharacterStoreData> list = null;
            list = new List<CharacterStoreData>();
            for (int i = 0; i < 30; i++)
            {
                CharacterStoreData data = new CharacterStoreData();
                list.Add(data);
            }

            XmlNodeList template = xml.DocumentElement.ChildNodes;
            // Initialize the template data
            foreach (XmlNode elem in template) {
                // Attribute values are read through StringUtil conversions. Indexing Attributes by
                // a missing name yields null, and reading Value then throws.
                int charID = VelteLix.StringUtil.chgInt(elem.Attributes["CharID"].Value);

                string charName = VelteLix.StringUtil.chgSpace(elem.Attributes["EnCharName"].Value);

                int gunID = VelteLix.StringUtil.chgInt(elem.Attributes["GunID"].Value);
                int tryGunID = VelteLix.StringUtil.chgInt(elem.Attributes["TryGunID"].Value);

                bool isLocked = VelteLix.StringUtil.chgBool(elem.Attributes["IsLocked"].Value);

                bool useDiamond = VelteLix.StringUtil.chgBool(elem.Attributes["UseDiamond"].Value);

                int unlockMoney = VelteLix.StringUtil.chgInt(elem.Attributes["UnlockMoney"].Value);

                // This local named MapData shadows the MapData class for the rest of the loop
                // body. It is the hero slot for this CharID, so CharID 3 fills list[2].
                var MapData = list[charID - 1];
                MapData.charID = charID;
                MapData.charName = charName;
                MapData.isLocked = isLocked;
                MapData.TryGunID = tryGunID;
                // The outfit is built from the template's gun ID, which is what GetGamingCharData
                // later reads as currentGunID.
                MapData.outfit = new CharacterOutfitData(gunID);
                MapData.endlessRecord = new EndlessChallengeRecord();
                MapData.obtainedSkillList = new List<CharacterSkillData>();
                MapData.useDiamond = useDiamond;
                MapData.unlockMoney = unlockMoney;

                Debug.Log("CharID:" + charID + " EnCharName:" + charName + " GunID:" + gunID + " IsLocked:" + isLocked + " UseDiamond:" + useDiamond + " UnlockMoney:" + unlockMoney);
            }

            return list.ToArray();
        }
        catch (Exception e) {
            Debug.Log(e.Message + "\n" + e.StackTrace);
        }

        return null;
    }

    private static void initInnate()
    {

    }

    /// <summary>
    /// Runs on each timer tick. When a save is pending and frameCount is 14 or more, it clears the
    /// flag and writes the profile. In every pending case it zeroes frameCount, so a write needs at
    /// least 14 frames counted between two ticks.
    /// </summary>
    private static void saveTimerHandler(VelteLix.Events evt) {
        if (VelteLix.GameData.saveCheck)
        {
            int frameCount = VelteLix.GameData.frameCount / 2;
            if (frameCount > 6)
            {
                VelteLix.GameData.saveCheck = false;
                Debug.Log("保存数据");
                Debug.Log("1m_StoredData.loadSceneFirstFlag:" + m_StoredData.loadSceneFirstFlag + "   m_StoredData.loadSceneFlag:" + m_StoredData.loadSceneFlag);
                // Goes through Instance, so the singleton is loaded first if it is not yet.
                Instance.EncryptAndSerialize(FilePath);
            }
            VelteLix.GameData.frameCount = 0;
        }
        
    }
    /// <summary>
    /// Copies the serialized gold, diamond and level into their ObscuredInt counterparts, the
    /// reverse of setNewCoins. Until this runs on a deserialized profile, Gold, Diamond and Level
    /// return the ObscuredInt defaults rather than the file's values.
    /// </summary>
    public static void setObsValue(PlayerStoreData playerStoreData)
    {
        playerStoreData.goldObsInt = playerStoreData.gold;
        playerStoreData.diamondObsInt = playerStoreData.diamond;
        playerStoreData.levelbsInt = playerStoreData.level;

        Debug.Log("goldObsInt:" + playerStoreData.goldObsInt + "    diamondObsInt:" + playerStoreData.diamondObsInt + "      levelbsInt:" + playerStoreData.levelbsInt);
    }
    /// <summary>
    /// Copies runtime values into the serialized fields, serializes the whole object with
    /// XmlSerializer into a UTF-8 string writer, and writes it to the given path. Only a successful
    /// write updates the remembered path in PlayerPrefs. The backup currency file is written
    /// afterwards whatever that result was.
    /// </summary>
    private void EncryptAndSerialize(string filename)
    {
        Debug.Log("SaveFile:" + filename);

        if (this.Diamond == 0)
        {
            Debug.Log("~~~~~~~~钻石被重置为0了~~~~~~~~~~~~");
        }
        Debug.Log("diamondObsInt:" + this.diamondObsInt + "     diamond:" + this.diamond);

        // Must run before Serialize; otherwise the file would hold the gold, diamond and level
        // values from the last load or save.
        setNewCoins();
        StringUTF8Writer writer = new StringUTF8Writer();
        // XmlSerializer writes public fields and settable public properties; private members and
        // members marked XmlIgnore are left out.
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerStoreData));
        serializer.Serialize(writer, this);

        if (CommonFunction.WriteFile(filename, writer.ToString(), true)) 
        {
            PlayerPrefs.SetString("PlayerData", filename);
        }

        SaveBackUpMoneyToXml(PlayerStoreData.backUpMoneyData);
    }

    /// <summary>
    /// 保存前将内存中的金币、钻石和等级写入序列化字段。
    /// </summary>
    private void setNewCoins()
    {
        gold = this.Gold;
        diamond = this.Diamond;
        level = this.Level;
        Debug.Log("gold:" + gold + "    diamond:" + diamond + "    level:" + level);
    }

    /// <summary>
    /// Writes one BackUpMoney element under a BackUpMoneys root, with Gold and Diamond attributes.
    /// These are the names GetBackUpMoneyData reads back. It returns true whatever WriteFile
    /// reports.
    /// </summary>
    public bool SaveBackUpMoneyToXml(BackUpMoney backUpMoney) 
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));

        XmlElement root = xmlDoc.CreateElement("BackUpMoneys");
        xmlDoc.AppendChild(root);

        XmlElement node = xmlDoc.CreateElement("BackUpMoney");

        XmlAttribute attGold = xmlDoc.CreateAttribute("Gold");
        attGold.Value = backUpMoney.Glod.ToString();

        node.Attributes.Append(attGold);

        XmlAttribute attDiamond = xmlDoc.CreateAttribute("Diamond");
        attDiamond.Value = backUpMoney.Diamond.ToString();

        node.Attributes.Append(attDiamond);

        root.AppendChild(node);

        CommonFunction.WriteFile(PlayerStoreData.BackUpMoneyFliePath, xmlDoc.InnerXml, true);
        return true;
    }

    /// <summary>
    /// Replaces backUpMoneyData with a new object first, so after any failure the backup holds a
    /// fresh object's values. An empty read deletes the backup file and returns false; parse errors
    /// or a missing element are logged and also return false.
    /// </summary>
    public static bool GetBackUpMoneyData()
    {
        PlayerStoreData.backUpMoneyData = new BackUpMoney();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        try
        {
            string xmlToken = CommonFunction.ReadFile(PlayerStoreData.BackUpMoneyFliePath);
            if (xmlToken == string.Empty) {
                Debug.Log("解密文件出错，需要删除配置文件重新启动游戏~~~");
                CommonFunction.deleteFile(PlayerStoreData.BackUpMoneyFliePath);
                return false;
            }

            xmlDoc.LoadXml(xmlToken);
            // Only the first match is used. If there is no match, nodeList[0] is null and reading
            // Attributes throws, which the catch turns into false.
            XmlNodeList nodeList = xmlDoc.SelectNodes("//BackUpMoneys/BackUpMoney");

            PlayerStoreData.backUpMoneyData.Glod = int.Parse(nodeList[0].Attributes["Gold"].Value);
            PlayerStoreData.backUpMoneyData.Diamond = int.Parse(nodeList[0].Attributes["Diamond"].Value);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message + "\n" + e.StackTrace);
            return false;
        }

        Debug.Log("~~~~~~~gold:" + PlayerStoreData.backUpMoneyData.Glod + "~~~~~~diamond:" + PlayerStoreData.backUpMoneyData.Diamond);
        return true;
    }

    /// <summary>
    /// 增加经验，经验满则升级
    /// 由奖励获得经验使用
    /// </summary>
    /// <param name="iExp"></param>
    /// <returns></returns>
    public bool AddExp(int iExp) {
        // At the maximum level nothing is added to either the account or the hero, and the result
        // is false.
        if (this.Level == CsConst.MaxLevel) {
            return false;
        }

        // The selected hero receives the full amount before the account loop, and each account
        // level-up then subtracts the same cost from it.
        addHeroExp(iExp);

        this.Exp += iExp;

        bool up = false;
        // Several levels can be gained in one call. For example, at level 3 with 80 exp, needing
        // 100 at level 3 and 150 at level 4, adding 200 gives 280, then 180 at level 4, then 30 at
        // level 5, and the method returns true.
        while (this.Exp >= StaticGameData.GetLevelExp(this.Level)) {
            this.Exp -= StaticGameData.GetLevelExp(this.Level);

            // Passes the cost of the level being left, read before Level is incremented.
            addHeroLevel(StaticGameData.GetLevelExp(this.Level));

            this.Level++;
            // Raises maxLevel only when the new level is a new high.
            SetMaxLevel(Level);

            up = true;

            Debug.Log("当前最大等级：" + maxLevel);
        }

        return up;
    }

    /// <summary>
    /// 增加当前英雄的经验
    /// </summary>
    /// <param name="iExp"></param>
    private void addHeroExp(int iExp)
    {
		// Selected IDs 1, 2, 3 and 4 map to the Coken, Roy, Bernard and Ruby fields; any other ID
		// gains nothing.
		switch (selectedCharID) {
		    case 1:
			    this.CokenExp += iExp;
			    break;
		    case 2:
			    this.RoyExp += iExp;
			    break;
		    case 3:
			    this.BernardExp += iExp;
			    break;
		    case 4:
			    this.RubyExp += iExp;
			    break;
		    default:
			    break;
		}
    }

    /// <summary>
    /// 增加当前英雄的等级
    /// </summary>
    /// <param name="levelExp"></param>
    private void addHeroLevel(int levelExp)
    {
		// Subtracts the account level cost from the selected hero's experience, clamped at 0 by
		// the setters, and adds one hero level. This keeps hero levels rising together with
		// account level-ups.
		switch (selectedCharID) {
		    case 1:
			    this.CokenExp -= levelExp;
			    this.CokenLevel += 1;
                Debug.Log("CokenLevel:" + CokenLevel);
			    break;
		    case 2:
			    this.RoyExp -= levelExp;
			    this.RoyLevel += 1;
                Debug.Log("RoyLevel:" + RoyLevel);
			    break;
		    case 3:
			    this.BernardExp -= levelExp;
			    this.BernardLevel += 1;
                Debug.Log("BernardLevel:" + BernardLevel);
			    break;
		    case 4:
			    this.RubyExp -= levelExp;
			    this.RubyLevel += 1;
                Debug.Log("RubyLevel:" + RubyLevel);
			    break;
		    default:
			    break;
		}
     }

    /// <summary>
    /// Compares the diamonds held with the quick-upgrade price of the current level: 120 against a
    /// price of 100 gives true, 99 gives false.
    /// </summary>
    public bool fastLevelNeedDiamond()
    {
        if (this.Diamond < StaticGameData.GetLevelDiamond(this.Level))
        {
            return false;
        }
        else
        {
            return true;
        }

    }

    /// <summary>
    /// Charges the price through setDiamond, which reports the spend and schedules a save. It then
    /// zeroes account and hero experience, adds one level to each, and records the spend. It
    /// charges without checking the balance, so callers use fastLevelNeedDiamond first, and it
    /// returns true.
    /// </summary>
    public bool fastLevel() {
        bool up = false;

            // The price is read before Level is incremented, so it matches what
            // fastLevelNeedDiamond compared.
            int costDiamond = StaticGameData.GetLevelDiamond(this.Level);
            setDiamond(-costDiamond, ConsumptionType.UpLevelQuick, "快速升级" + Level);

            this.Exp = 0;
            addHeroLevelFast();
            this.Level++;
            this.SaveData();
            SetMaxLevel(Level);
            up = true;

            // The record string joins the cost, a label with the selected hero's name, and a
            // currency name with # separators.
            CommonFunction.gamePointHandle(VelteLix.GamePointState.CONSUME_RECORD_LIST, costDiamond + "#快速升级英雄" + this.SelectedChar.charName + "#钻石");

            Debug.Log("当前最大等级：" + maxLevel);

        return up;
    }

    /// <summary>
    /// 增加当前英雄的等级
    /// </summary>
    private void addHeroLevelFast()
    {
		// Unlike addHeroLevel, which subtracts a cost, this sets the selected hero's experience
		// straight to 0.
		switch (selectedCharID) {
		    case 1:
			    this.CokenExp = 0;
			    this.CokenLevel += 1;
			    break;
		    case 2:
			    this.RoyExp = 0;
			    this.RoyLevel += 1;
			    break;
		    case 3:
			    this.BernardExp = 0;
			    this.BernardLevel += 1;
			    break;
		    case 4:
			    this.RubyExp = 0;
			    this.RubyLevel += 1;
			    break;
		    default:
			    break;
		}
    }

    /// <summary>
    /// Zeroes the frame counter, which delays any pending timed write, and queries server time. It
    /// returns false in every case.
    /// </summary>
    public bool saveFlag() {
        Debug.Log("saveFLG");
        VelteLix.GameData.frameCount = 0;
        bool isNewDay = false;
        VelteLix.TimeUtil.serverTimeMillis();

        return isNewDay;
    }

    /// <summary>
    /// Raises only: a lower or equal level leaves maxLevel unchanged, so MaxLevel reports a
    /// level-up only for a new high.
    /// </summary>
    private void SetMaxLevel(int level) {
        if (this.maxLevel < level) {
            this.MaxLevel = level;
        }
    }

    #region 可打造的枪

    /// <summary>
    /// 判断英雄是否可以使用该武器，坦克类武器总是可用。
    /// </summary>
    /// <param name="gunID"></param>
    /// <param name="charID"></param>
    /// <returns></returns>
    public bool CanUseGun(int gunID, int charID = 0) {
        // A charID of 0 or below stands for the selected hero.
        if (charID <= 0) {
            charID = this.selectedCharID;
        }
        WeaponData weaponData = StaticGameData.GetWeaponData(gunID);
        if (weaponData == null) {
            return false;
        }
        if (weaponData.weaponType == "tank") {
            return true;
        }
       
        // Otherwise the gun must appear in that hero's shop weapon list.
        foreach (int item in StaticGameData.ShopWeapons[charID].weapons) {
            if (item == gunID) {
                return true;
            }
        }
       return false;
    }
    #endregion

    /// <summary>
    /// 判断是否有这把枪，不包括试用的枪
    /// </summary>
    /// <param name="gunID"></param>
    /// <returns></returns>
    public bool HasGun(int gunID) {
        // Entries with a non-zero Tryout are trial copies and do not count as owned.
        foreach (CharacterArmData item in this.gunPack) {
           if (item.id == gunID && item.Tryout == 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 得到CharacterArmData相应的gunID
    /// </summary>
    /// <param name="gunID"></param>
    /// <returns></returns>
    public CharacterArmData GetGun(int gunID) {
        // Returns the owned entry only. For a gun held only as a trial, or not held at all, the
        // result is null.
        foreach(CharacterArmData item in this.gunPack){
          if (item.id == gunID && item.Tryout == 0) {
                return item;  
            }
        }
        return null;
    }
    
    /// <summary>
    /// 购买枪械
    /// </summary>
    /// <param name="gunID">Gun I.</param>
    public void BuyGun(int gunID) {
        // Does nothing if the gun is already owned. An existing trial entry becomes owned when
        // Tryout is cleared. Only when no entry exists at all is a grade-0 entry added and the
        // purchase reported to FightRankDataManager. No save is scheduled here.
        CharacterArmData carData = null;
        if (!HasGun(gunID)) {

            foreach (CharacterArmData item in this.gunPack) {
                if (item.id == gunID) {
                    carData = item;
                    item.Tryout = 0;
                    break;
                }
            }

            if (carData != null) {
                carData.Tryout = 0;
            } else {
                FightRankDataManager.Instance.buyOrLevelWeapon(gunID, 1);
                this.gunPack.Add(new CharacterArmData(gunID, 0, 0));
            }
        }
    }

    public bool checkGetGift() {
        try {
            // A profile that has never signed in always counts as due.
            if (string.IsNullOrEmpty(PlayerStoreData.Instance.lastSignTime)) {
                return true;
            }
            // The stored text is parsed with DateTime.Parse. A parse or network failure lands in
            // the catch, and the method then returns false.
            DateTime signTime = DateTime.Parse(PlayerStoreData.Instance.lastSignTime);
            DateTime nowTime = NetTime.NTPTimeClient.GetInternetTime();
            
            // A reward is due when the date differs from the last sign-in and the hour
            // is 4 or later. At 03:59 on a new day the check still returns false.
            if (signTime.Date != nowTime.Date && (nowTime.Hour - 3) > 0) {
                return true;
            } else {
                return false;
            }
        } catch {
            Debug.Log("nohasTime");
        }

        return false;
    }

    /// <summary>
    /// Acts only when an owned copy exists. It then walks gunPack by index, removing entries whose
    /// id matches and calling SaveData after each removal.
    /// </summary>
    public void RemoveGun(int gunID) {
        if (HasGun(gunID))
        {
            for (int i = 0; i < this.gunPack.Count; i++ ) {
                if (gunID == this.gunPack[i].id)
                {
                    this.gunPack.Remove(this.gunPack[i]);
                    this.SaveData();
                }
            }
        }
    }

    /// <summary>
    /// Sets the grade on the first entry with that ID, whether trial or owned, without saving.
    /// </summary>
    public void UpgradeGun(int gunID, int grade) {
        foreach (CharacterArmData item in this.gunPack) {
            if (item.id == gunID) {
                item.grade = grade;
                break;
            }
        }
    }

    public bool HasItem(int itemID) {
        foreach (CharacterItemData item in this.itemsList) {
            if (item.itemID == itemID) {
                return true;
            }
        }
        return false;
    }

    public CharacterItemData GetItem(int itemID) {
        foreach (CharacterItemData item in this.itemsList) {
            if (item.itemID == itemID) {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns 0 both when the item is absent and when it is held with a count of zero.
    /// </summary>
    public int GetItemNum(int itemID) {
        foreach (CharacterItemData item in this.itemsList) {
            if (item.itemID == itemID) {
                return item.number;
            }
        }
        return 0;
    }

    /// <summary>
    /// Adds to the existing stack or creates one. num defaults to 1 and is applied as given, so a
    /// negative num lowers the count.
    /// </summary>
    public void BuyItem(int itemID, int num = 1) {
        CharacterItemData itemData = GetItem(itemID);
        if (itemData != null) {
            itemData.number += num;
        } else {
            this.itemsList.Add(new CharacterItemData(itemID, num));
        }
    }

   
    /// <summary>
    /// Never takes the count below zero; using an absent or empty item changes nothing.
    /// </summary>
    public void UseItem(int itemID) {
        CharacterItemData itemData = GetItem(itemID);
        if (itemData != null && itemData.number > 0) {
            itemData.number -= 1;
        }
    }

    //清除装备栏中的默认道具
    public void RefreshItemPack() {
        // index tracks the slot position alongside the foreach so the matching slot can be
        // blanked. Assigning an element of an array while enumerating it with foreach is allowed.
        int index = 0;
        foreach (int item in Instance.itemPackage) {
            CharacterItemData itemData = GetItem(item);

            // A slot is cleared only when itemsList also has an entry for that ID. An equipped ID
            // with no inventory record stays in place.
            if (itemData != null && itemData.itemID == 2007) {
                Instance.itemPackage[index] = -1;
            }
            ++index;
        }
    }

    /// <summary>
    /// Refuses a duplicate by returning false. A new innate starts at level 1, and the shared
    /// cooldown string nextInnateCD is set to now plus that level's cooldown seconds, formatted in
    /// local time.
    /// </summary>
    public bool AddInnate(int id) {
        if (this.GetInnate(id) != null) {
            return false;
        }

        CharacterInnateData innate = new CharacterInnateData();
        innate.innateId = id;
        innate.level = 1;

        this.innateList.Add(innate);

        InnateData innateData = StaticGameData.GetInnate(id, innate.level);
        DateTime time = System.DateTime.Now.AddSeconds(innateData.InnateCDTime);
        Instance.nextInnateCD = time.ToString();

        return true;
    }

    /// <summary>
    /// A missing innate is added at level 1. An existing one advances one level unless
    /// GetNextInnateLvl finds no higher level, in which case it returns the current level. In both
    /// cases the list is then attached to the selected hero, and true is returned even when nothing
    /// changed.
    /// </summary>
    public bool UpgradeInnate(int id) {
        CharacterInnateData innate = this.GetInnate(id);
        if (innate == null) {
            this.AddInnate(id);
        } else if (innate.level != GetNextInnateLvl(id)) {
            innate.level++;

            InnateData innateData = StaticGameData.GetInnate(id, innate.level);
            DateTime time = System.DateTime.Now.AddSeconds(innateData.InnateCDTime);
            Instance.nextInnateCD = time.ToString();

        }
        updateHeroInnate();
        return true;
    }

    /// <summary>
    /// Assigns the same list instance, not a copy, so the hero's field and innateList refer to one
    /// object until either is replaced.
    /// </summary>
    private void updateHeroInnate()
    {
        switch (selectedCharID)
        {
            case 1:
                cokenInnateList = this.innateList;
                break;
            case 2:
                royInnateList = this.innateList;
                break;
            case 3:
                bernardInnateList = this.innateList;
                break;
            case 4:
                rubyInnateList = this.innateList;
                break;
        }
    }

    /// <summary>
    /// Creates an empty innateList when it is null, so the lookup that follows never runs on a null
    /// list.
    /// </summary>
    public CharacterInnateData GetInnate(int id) {
        if (this.innateList == null) {
            this.innateList = new List<CharacterInnateData>();
        }
        foreach (CharacterInnateData item in this.innateList) {
            if (item.innateId == id) {
                return item;
            }
        }
        return null;
    }

    public int GetInnateLvl(int id) {
        CharacterInnateData innate = this.GetInnate(id);
        if (innate != null) {
            return innate.level;
        }
        return 0;
    }

    /// <summary>
    /// At level 2 it asks for level 3 data and returns 2 if there is none, otherwise 3. For an
    /// innate never learned it returns 1 if level 1 data exists, else 0.
    /// </summary>
    public int GetNextInnateLvl(int id) {
        int tmp = this.GetInnateLvl(id) + 1;
        InnateData innate = StaticGameData.GetInnate(id, tmp);
        if (innate == null) {
            return tmp - 1;
        } else {
            return tmp;
        }
    }

    /// <summary>
    /// Looks up innate INNATE_BASEID + attr at the level the player holds. An unlearned innate is
    /// looked up at level 0.
    /// </summary>
    public float GetAddAttr(int attr) {
        int innateID = CsConst.INNATE_BASEID + attr;
        InnateData innate = StaticGameData.GetInnate(innateID, this.GetInnateLvl(innateID));
        return innate.AddNumber;
    }
    
    /// <summary>
    /// A scene counts as open when its entry map is unlocked. The entry map is sceneID*100+1,
    /// except scene 11 which uses map 1102; scene 3, for example, checks map 301.
    /// </summary>
    public bool IsSceneAccessable(int sceneID) {
        int mapID = 0;
        if (sceneID == 11) {
            mapID = sceneID * 100 + 2;
        }
        else {
            mapID = sceneID * 100 + 1;
        }

        return this.IsMapAccessable(mapID);
    }

    /// <summary>
    /// Goes through the MapAccess index, so it sees maps present when the index was built plus
    /// those added by UnlockMap.
    /// </summary>
    public bool IsMapAccessable(int mapID) {
        int sceneId = MapData.GetSceneID(mapID);
        if (!MapAccess.ContainsKey(sceneId)) {
            return false;
        }

        foreach (var elem in MapAccess[sceneId]) {
            if (elem.mapID == mapID) {
                return true;
            }
        }

        return false;

    }

    /// <summary>
    /// Finished means the map is unlocked and has at least one star.
    /// </summary>
    public bool IsMapFinished(int mapID) {
        
        int sceneId = MapData.GetSceneID(mapID);
        if (!MapAccess.ContainsKey(sceneId)) {
            return false;
        }
        
        foreach (var elem in MapAccess[sceneId]) {
            if (elem.mapID == mapID && elem.star > 0) {
                return true;
            }
        }

        return false;

    }
    
    /// <summary>
    /// Returns -1 when the scene is already open. Otherwise it unlocks the scene's entry map,
    /// chosen by the same ID rule as IsSceneAccessable.
    /// </summary>
    public int UnlockScene(int sceneID) {
        if (IsSceneAccessable(sceneID)) {
            return -1;
        }
        int mapID = 0;
        if (sceneID == 11) {
            mapID = sceneID * 100 + 2;
        }
        else {
            mapID = sceneID * 100 + 1;
        }

        return this.UnlockMap(mapID);
    }

    /// <summary>
    /// Returns -1 for a map already unlocked. Otherwise it adds a zero-star entry to both mapData,
    /// which is serialized, and the MapAccess cache, rolls tasks for the map, and returns mapID.
    /// Saving is left to the caller.
    /// </summary>
    public int UnlockMap(int mapID) {

        Debug.Log("UnlockMap =" + mapID);
        if (IsMapAccessable(mapID)) {
            return -1;
        }

        int sceneId = MapData.GetSceneID(mapID);
        
        // This ContainsKey call builds the cache from mapData before the new entry is appended;
        // appending to mapData first could list the map twice in the cache.
        if (!MapAccess.ContainsKey(sceneId)) {
            MapAccess.Add(sceneId, new List<MapStoreData>());
        }
        
        var mapStoreData = new MapStoreData(mapID, 0, 0);
        mapData.Add(mapStoreData);
        MapAccess[sceneId].Add(mapStoreData);

        TaskModule.Instance.RandomTaskByMapId(mapID);

        return mapStoreData.mapID;
    }

    /// <summary>
    /// 检查各场景的Boss关是否已通关，以解锁下一个场景
    /// </summary>
    public void CheckStarUnlock() {
        int starMax = GetTotalStar();

        // For each j from 1 to SCENE_COUNT-1, scene j+1 is unlocked once scene j's boss map is
        // finished. The boss map is j*100+4, except 1105 for scene 11. For example, finishing map
        // 204 opens scene 3 at map 301.
        for (int j = 1; j < CsConst.SCENE_COUNT; j++) {
            int sceneId = j + 1;
            if (IsSceneAccessable(sceneId)) {
                continue;
            }

            int bossMapID = 0;
            if (j == 11) {
                bossMapID = j * 100 + 5;
            } else {
                bossMapID = j * 100 + 4;
            }
            if (!IsMapFinished(bossMapID)) {
                continue;
            }

            UnlockScene(sceneId);
        }
    }

    /// <summary>
    /// Overwrites star and best time for the matching map, even with lower values, then re-runs the
    /// unlock chain. An ID not in mapData changes nothing but still triggers the check. No save is
    /// scheduled here.
    /// </summary>
    public void SetMapScore(int mapID, int star, int best) {
        Debug.Log("set Map Scroe: mapID:" + mapID + " star:" + star + " best:" + best);
        
        foreach (MapStoreData item in this.mapData) {
            if (item.mapID == mapID) {
                item.star = star;
                item.bestTime = best;
            }
        }

        this.CheckStarUnlock();
    }

    /// <summary>
    /// Returns the first matching map's stars, or 0 for a map not unlocked.
    /// </summary>
    public int GetMapScore(int mapID) {
        foreach (MapStoreData item in this.mapData) {
            if (item.mapID == mapID) {
                return item.star;
            }
        }

        return 0;
    }

    /// <summary>
    /// Sums stars over every unlocked map; maps never played add 0.
    /// </summary>
    public int GetTotalStar() {
        int result = 0;

        foreach (MapStoreData item in this.mapData) {
            result += item.star;
        }

        return result;
    }

    /// <summary>
    /// 获得地图最佳时间
    /// </summary>
    /// <param name="mapID"></param>
    /// <returns></returns>
    public int GetMapBesttime(int mapID) {
        // Returns 0 for a map that is not unlocked as well as for one with no recorded time.
        foreach (MapStoreData item in this.mapData) {
            if (item.mapID == mapID) {
                return item.bestTime;
            }
        }

        return 0;
    }

    /// <summary>
    /// 是否还有该引导未完成
    /// </summary>
    /// <param name="guideID"></param>
    /// <returns></returns>
    public bool HasGuide(int guideID) {
        // True while the guide is still pending, that is, until RunGuide removes it.
        foreach(int id in remainGuides) {
            if (id == guideID) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 完成引导后从剩余引导中移除
    /// </summary>
    /// <param name="guideID"></param>
    public void RunGuide(int guideID)
    {
        // Removes the first matching ID. The break right after Remove keeps the enumerator from
        // advancing over a list that has just changed.
        foreach (int id in remainGuides) {
            if (id == guideID) {
               remainGuides.Remove(id);
               this.SaveData();
               break;
            }
        }
    }

    public bool HasLoadingInfo(int infoID) {
        // Linear search over the IDs held in avaliableLoadingInfoIDs.
        foreach(int id in avaliableLoadingInfoIDs) {
            if (id == infoID) {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// 获得英雄背包信息，用于调用战斗
    /// </summary>
    /// <returns></returns>
    public GamingCharData GetGamingCharData() {
        // Uses the selected hero's current gun. GetGun returns null for a gun held only as a trial
        // or not at all, and reading grade from that null then throws.
        Debug.Log("currentGunID:" + SelectedChar.outfit.currentGunID + " GetGun:" + GetGun(SelectedChar.outfit.currentGunID));
        GamingCharData result = new GamingCharData();
        result.charName = this.playerName;
        result.charID = this.selectedCharID;
        result.level = this.Level;
        result.gunID = SelectedChar.outfit.currentGunID;
        result.gunGrade = GetGun(SelectedChar.outfit.currentGunID).grade;
        result.innateLevel = new int[6];
        // Innate levels for IDs INNATE_BASEID+1 through +6 fill slots 0 to 5.
        for (int index = 0; index < 6; index++) {
            result.innateLevel[index] = GetInnateLvl(CsConst.INNATE_BASEID + index + 1);
        }
        return result;
    }

    /// <summary>
    /// Accepts a missing gun: the grade falls back to 0 and a log line is written.
    /// </summary>
    public GamingCharData GetGamingCharData(int gunId)
    {
        int gunGrade = 0;
        CharacterArmData cad = GetGun(gunId);
        if (cad == null)
        {
            Debug.Log("CharacterArmData is null, gunId : " + gunId);
        }
        else
        {
            gunGrade = cad.grade;
        }

        GamingCharData result = new GamingCharData();
        result.charName = this.playerName;
        result.charID = this.selectedCharID;
        result.level = this.Level;
        result.gunID = gunId;
        result.gunGrade = gunGrade; 
        result.innateLevel = new int[6];
        for (int index = 0; index < 6; index++)
        {
            result.innateLevel[index] = GetInnateLvl(CsConst.INNATE_BASEID + index + 1);
        }
        return result;
    }

    /// <summary>
    /// Builds data for any character name, ID and level. For a gun not owned, the grade comes from
    /// a CharacterArmData constructed with level as its second argument. Innate levels are still
    /// read from this profile, not from the named character.
    /// </summary>
    public GamingCharData GetGamingCharData(string name, int charID, int level, int gunId, int hp)
    {
        int gunGrade = VelteLix.GameConstants.DefaultGunID;
        CharacterArmData cad = GetGun(gunId);
        if (cad == null)
        {
            cad = new CharacterArmData(gunId, level, 0);
            if (cad == null)
            {
                Debug.Log("CharacterArmData is null, gunId : " + gunId + " charID:" + charID + " name:" + name);
            }
        }
        if (cad != null)
        {
            gunGrade = cad.grade;
        }
        

        GamingCharData result = new GamingCharData();
        result.charName = name;
        result.charID = charID;
        result.level = level;
        result.gunID = gunId;
        result.hp = hp;
        result.gunGrade = gunGrade;
        result.innateLevel = new int[6];
        for (int index = 0; index < 6; index++)
        {
            result.innateLevel[index] = GetInnateLvl(CsConst.INNATE_BASEID + index + 1);
        }
        return result;
    }
}
