/*
 * Holds game-wide player state on one GameObject that survives scene loads, and handles
 * application-level events. Awake registers the static instance, sets screen and sleep behaviour,
 * loads localized scripts, starts a network check and initializes the task, achievement and
 * notification modules. On one pay channel, it also reads a music flag from the Android activity
 * to mute or reset settings. OnGUI turns the Escape key into a battle pause or into an exit route
 * chosen by channel. The volume and selected-character properties read and write
 * PlayerStoreData.Instance, and small serializable classes hold the default selections for the
 * shop, character and level scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using VelteLix;

/// <summary>
/// Serializable so Unity stores these nested defaults with the component and shows them in the
/// Inspector.
/// </summary>
[Serializable]
public class ShopSceneInfo
{
	public int defaultItemID = 0; // no default item selected
	public ShopCategory defaultCategory = ShopCategory.Weapon;
}

[Serializable]
public class SelectCharSceneInfo
{
	public int defaultCharID = 0;
}

[Serializable]
public class SelectLevelSceneInfo
{
	public int defaultMapID = 0;
}

//全局玩家信息，始终只有一个GameObject存在
public class GlobalPlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Checked in Awake and on pause for channel-specific behaviour; payChannelOnlyPay alone picks
    /// the Escape exit route.
    /// </summary>
    public IAPPlugin payChannel;
    public IAPPlugin payChannelOnlyPay;

	[HideInInspector]
	public string nextLevelName;
	[HideInInspector]
	public string lastLevelName;

	//该数据类型需要保存
	[HideInInspector]
	public int currentMapID = 0;

	[HideInInspector]
	public GameMode currentGameMode;

	[HideInInspector]
	public bool RemoveExperienceWeapon = false;

	public bool lastMissionSuccess;

	public ShopSceneInfo shopSceneInfo = new ShopSceneInfo();
	public SelectCharSceneInfo selectCharSceneInfo = new SelectCharSceneInfo();
	public SelectLevelSceneInfo selectSceneInfo = new SelectLevelSceneInfo();

	private static GlobalPlayerInfo _instance = null;
	/// <summary>
	/// Null until an Awake has run. Unlike FightRankDataManager.Instance it never creates an
	/// object, and each Awake overwrites it.
	/// </summary>
	public static GlobalPlayerInfo instance
	{
		get
		{
			if(_instance == null)
				return null;
			return _instance;
		}
	}

	public ScriptLanguage Language
	{
		get
		{
			return GameConstants.language;
		}
	}

	public float SoundVol
	{
		get
		{
			return PlayerStoreData.Instance.settings.sound;
		}
		
		set
		{
			PlayerStoreData.Instance.settings.sound = value;
		}
	}
	
	/// <summary>
	/// The setter stores the value and applies it to this object's SoundFXController and, if
	/// present, the main camera's. SoundVol only stores its value.
	/// </summary>
	public float MusicVol
	{
		get
		{
			return PlayerStoreData.Instance.settings.music;
		}
		
		set
		{
			PlayerStoreData.Instance.settings.music = value;
			GetComponent<SoundFXController>().Volume = value;
			SoundFXController soundFXController = Camera.mainCamera.GetComponent<SoundFXController>();
			if (soundFXController) soundFXController.Volume = value;
		}
	}
	
	public int playedSceneCountSinceLastAlert = 3;
	public int playedSceneCountSinceLastPromote = 2;
	public int playTimeInSec = 360;
	
	/// <summary>
	/// Time of the last handled Escape press, used to ignore presses within one second.
	/// </summary>
	private float _lastQuitApplicationTime = 0.0f;

    void Awake()
    {
		Debug.Log("GlobalPlayerInfo Awake");
        // Set first because later steps in Awake read instance, and instance.Language would throw
        // while it is still null.
        _instance = this;
		
		CommonFunction.getMobilePhoneType();

		// Keeps the screen on while the game runs; quitting and pausing restore the system
		// setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		
        StaticGameScripts.LoadScriptResource( instance.Language);
		
		StartCoroutine(CheckNetwork.Instance.Check());

        // Keeps this object, with its state and handlers, alive across scene loads.
        DontDestroyOnLoad(gameObject);
		
		// 任务模块初始化
		InitModule();

		//成就初始化
		CommonFunction.InitAchieveInfoItem();

		CsConst.RefreshNotificationPush();

        // On this channel the activity's getMusicEnabled string decides the sound. "false" zeroes
        // the volumes, and any other value replaces settings with a new GameSetting when both
        // music and sound are 0. Both paths skip a null settings object.
        if (instance.payChannel == IAPPlugin.MobileJDPay)//移动基地关闭音效
        {
            string musicEnabled = string.Empty;
            using (AndroidJavaClass unityPlayer
                = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity
                    = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    musicEnabled = currentActivity.Call<string>("getMusicEnabled");
                    Debug.Log("音效开关：" + musicEnabled);
                    if (musicEnabled == "false")
                    {
                        if (PlayerStoreData.Instance.settings != null)
                            PlayerStoreData.Instance.settings.setVoiceZero();
                    }
                    else
                    {
                        if (PlayerStoreData.Instance.settings != null)
                        {
                            if (PlayerStoreData.Instance.settings.music == 0 && PlayerStoreData.Instance.settings.sound == 0)
                            {
                                PlayerStoreData.Instance.settings = new GameSetting();
                            }
                        }
					}
                }
            }
        }

		// Applied after the channel check above, so the settings it changes reach this volume.
		GetComponent<SoundFXController>().Volume = MusicVol;
    }

	private void OnEnable()
	{
		Debug.Log("OnEnable :" + this.gameObject.name );
	}

	private void OnDisable()
	{
		Debug.Log("OnEnable :" + this.gameObject.name );
	}

	private void OnDestroy()
	{
		Debug.Log("OnDestroy :" + this.gameObject.name );
	}

	/// <summary>
	/// OnGUI can run several times in one frame while GetKeyDown stays true, so the one-second
	/// check also keeps a single press from being handled twice. While GameData.isGuid is set, the
	/// press is ignored before the timestamp is taken.
	/// </summary>
	void OnGUI() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
		    Debug.Log("KeyCode.Escape click");
            if (GameData.isGuid)
            {
                Debug.Log("Is Guiding pause game disabled!");
                return;
            }
			
			if(Time.time - _lastQuitApplicationTime < 1.0f)
				return ;
			
			_lastQuitApplicationTime = Time.time;
			Debug.Log("GlobalPlayerInfo quit application");
			// In a battle, the press pauses the game and returns, so no exit route runs.
			GameObject battleSceneManager = GameObject.Find("BattleSceneManager");
			if(battleSceneManager != null)
			{
				BattleSceneManager battleManager = battleSceneManager.GetComponent<BattleSceneManager>();
				if(battleManager != null)
				{
					Debug.Log("in battle scene");
					BattleSceneNGUI battleScene = BattleSceneNGUI.instance;
					if(battleScene != null)
					{
						battleScene.GetComponent<SingleBattleEventHandler>().Pause();
						return;
					}
				}
			}
            Debug.Log("~~~~~~~~~~~payChannel:" + payChannel + "  " + payChannelOnlyPay);
            // For one fixed GameData.PTDesc value, the first press calls exitGameToJava. Later
            // presses return, because that call sets GameData.exitGameFlag.
            if (GameData.PTDesc == "百度")
            {
                if (GameData.exitGameFlag)
                    return;
                else
                {
                    exitGameToJava();
                    return;
                }
            }
            // Two channels call their own SDK objects found by name, two use the one-time Java
            // exit as above, and all others show a confirm dialog answered through existGameClick.
            switch (payChannelOnlyPay)
            {
                case IAPPlugin.NbPay:
                    GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().ShowExitZHGame();
                    break;
                case IAPPlugin.ThreehundredAndSixty:
                    GameObject.Find("IThreeSixZeroAgent").GetComponent<ThreeSixZeroAgent>().QuitSdk();
                    break;
                case IAPPlugin.EgamePay:
                    if (GameData.exitGameFlag)
                        return;
                    else
                    {
                        exitGameToJava();
                        break;
                    }
                case IAPPlugin.Egame3Pay:
                    if (GameData.exitGameFlag)
                        return;
                    else
                    {
                        exitGameToJava();
                        break;
                    }
                default:
                    Debug.Log("退出游戏~~~1");
                    //准备弹出退出框
                    AlertModule.instance.confirm(StaticGameScripts.GetSceneScript("Setting").GetScript("QuitGame"), null, null);
                    //监听弹出框回调
                    Debug.Log("退出游戏~~~2");
                    // A listener is added with each press that reaches here; existGameClick
                    // removes it when the answer is not "Y".
                    AlertModule.instance.addEventListener(Events.ALERT_EVENT,existGameClick);
                    Debug.Log("退出游戏~~~3");
                    break;
            }
		}
	}

    /// <summary>
    /// action to do when quit game confrim has been clicked
    /// </summary>
    /// <param name="evt">Evt.</param>
    void existGameClick(Events evt)
    {
        Debug.Log("退出游戏~~~2");
        // "Y" quits; any other answer hides the dialog and removes this handler.
        string button = (string)evt.data.get("button");
        Debug.Log("button:" + button);
        if (button == "Y")
        {
            Debug.Log("退出游戏~~~3");
            Application.Quit();
            Debug.Log("Application.Quit");
        }
        else
        {
            Debug.Log("退出游戏~~~4");
            AlertModule.instance.hide();
            AlertModule.instance.removeEventListener(Events.ALERT_EVENT, existGameClick);
        }
    }

    /// <summary>
    /// Sets GameData.exitGameFlag before calling the activity's exitGame, so later Escape presses
    /// on the Java exit routes return early.
    /// </summary>
    private void exitGameToJava()
    {
        using (AndroidJavaClass unityPlayer
                    = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            Debug.Log("~~~~~~~~~~~exitGameToJava2");
            using (AndroidJavaObject currentActivity
                = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("~~~~~~~~~~~exitGameToJava3");
                GameData.exitGameFlag = true;
				currentActivity.Call("exitGame");
            }
        }
    }

    private void OnApplicationQuit()
    {
		// Undoes the NeverSleep setting made in Awake.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

	/// <summary>
	/// Portrait autorotation is turned off after every scene load. The unlock check runs in all
	/// scenes except "SelectCharacter" and "Loading".
	/// </summary>
	private void OnLevelWasLoaded()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		
		
		if(Application.loadedLevelName != "SelectCharacter" &&
			Application.loadedLevelName != "Loading")
			CheckUnlockState();
	}

	/// <summary>
	/// Resuming reapplies the sleep and orientation settings, reinitializes both task modules and
	/// starts another network check. Pausing returns sleep to the system setting and, on one
	/// channel, calls its SDK pause page. Notification pushes are refreshed in both cases.
	/// </summary>
	private void OnApplicationPause(bool bPause) 
	{
		CsConst.RefreshNotificationPush();
		if (!bPause) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			CsConst.AdaptScreenOrientation();

			//每日任务初始化放在重新启动之后
			TaskModule.Instance.Init();
			DailyTaskModule.Instance.DailyTaskInit();
			
			//检测网络，如果没有网络自动退出
			StartCoroutine(CheckNetwork.Instance.Check());
			
		} else {
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			//paused
			if (instance.payChannel == IAPPlugin.NbPay) {
				GameObject.Find ("I91MobileAgent").GetComponent<NbSdkPayAgent> ().UIPause91UIPage ();
			}
		}
	}
	
	/// <summary>
	/// Same two calls as on resume, in the same order.
	/// </summary>
	private void InitModule()
	{
		TaskModule.Instance.Init();
		DailyTaskModule.Instance.DailyTaskInit();
	}
	
	/// <summary>
	/// Only the first locked character among indexes 1, 2 and 3 is examined, in that order.
	/// charData must therefore reach index 3 when the first two are unlocked.
	/// </summary>
	private void CheckUnlockState()
	{
		//verify the state of bullucan in case that not being unlocked
		if(PlayerStoreData.Instance.charData[1].isLocked)
		{
		}
		//varify the state of khadgar in case that not being unlocked
		else if(PlayerStoreData.Instance.charData[2].isLocked)
		{
            int count = 0;
            foreach (var mapData in PlayerStoreData.Instance.mapData)
            {
                if (mapData.star == 3)
                    count++;
            }
		}
		//varify the state of anduin in case that not being unlocked
		else if(PlayerStoreData.Instance.charData[3].isLocked)
		{
			int count = 0;//地图关卡获得三颗星的数量
			foreach (var mapData in PlayerStoreData.Instance.mapData)
			{
				if (mapData.star == 3)
					count ++;
			}
		}
	}
	
	/// <summary>
	/// id is the zero-based index into charData, and the character ID reported and stored is id+1.
	/// Character ID 4 also receives gun 51 if not already owned. unlockCharID is set in this same
	/// call, before any dialog answer can reach unlockCharacter.
	/// </summary>
	private void UnlockCharacter(int id)
	{
		PlayerStoreData.Instance.charData[id].isLocked = false;
		Counter.OnUnlockChar(id+1);
		AlertModule.instance.confirm(StaticGameScripts.GetSceneScript("Global").GetScript("Check"),null,null);
		AlertModule.instance.addEventListener(Events.ALERT_EVENT,unlockCharacter);
		if(id+1 == 4 && !PlayerStoreData.Instance.HasGun(51))
			PlayerStoreData.Instance.BuyGun(51);//免费赠送白银山之拳

		unlockCharID = id + 1;

		PlayerStoreData.Instance.SaveData();
	}

	/// <summary>
	/// One-based character ID from UnlockCharacter; 0 leaves selectedCharID unchanged in
	/// unlockCharacter.
	/// </summary>
	int unlockCharID = 0;

	private void unlockCharacter(Events evt)
	{
		// The dialog is hidden either way. "Y" selects the unlocked character and loads
		// "SelectHero"; any other answer clears the default character for the selection scene.
		string button = (string)evt.data.get("button");
		
		AlertModule.instance.hide();
		
		if (button == "Y")
		{
			PlayerStoreData.Instance.selectedCharID = unlockCharID != 0?unlockCharID:PlayerStoreData.Instance.selectedCharID;
			SceneTools.LoadLevel("SelectHero");
		}
		else
		{
			selectCharSceneInfo.defaultCharID = 0;
		}
	}
	
	/// <summary>
	/// Returns 101 for map 6601 without unlocking anything. Otherwise mapIndex is the map ID minus
	/// sceneID*100, with 2 more subtracted in scene 11, and SceneDatas is indexed by sceneID-1.
	/// Unless the index equals the scene's map count, the next map ID goes to UnlockMap and its
	/// result is returned; otherwise the result is -1. Example: 303 in a scene of 5 maps passes
	/// 304, and 305 returns -1.
	/// </summary>
	public int UnlockNextMission()
	{
		if(GlobalPlayerInfo.instance.currentMapID == 6601){
			Debug.Log("UnlockNextMission FirstPlayMapID:" + GlobalPlayerInfo.instance.currentMapID);
			return 101;//开启第一个场景的CG
		}
		int sceneID = MapData.GetSceneID(currentMapID);
		Debug.Log(" currentMapID =" + currentMapID);
		int mapIndex = 0;
		if(sceneID == 11)
		{
			mapIndex = currentMapID - sceneID * 100 - 2;
		}
		else
		{
			mapIndex = currentMapID - sceneID * 100;
		}
		Debug.Log("UnlockNextMission  mapIndex="+mapIndex);
		if(StaticGameData.SceneDatas[sceneID -1].maps.Count != mapIndex)
			return PlayerStoreData.Instance.UnlockMap(currentMapID + 1);
		return -1;
	}
	
	/// <summary>
	/// One-based, since SelectedCharData subtracts 1 to index charData.
	/// </summary>
	public int SelectedCharID
	{
		get {
			return PlayerStoreData.Instance.selectedCharID;
		}
		set {
			PlayerStoreData.Instance.selectedCharID = value;
		}
	}
	
	[ObsoleteAttribute("Using LocalStoredData.Instance Instead")]
	public CharacterStoreData SelectedCharData{
		get {
			return PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID-1];
		}
	}
	
	private Dictionary<int, List<MapStoreData>> mapAccess = null;
	/// <summary>
	/// Built once on first read by grouping mapData by scene ID and never rebuilt, so maps added to
	/// mapData later do not appear in it.
	/// </summary>
	private Dictionary<int, List<MapStoreData>> MapAccess {
		get {
			if (mapAccess == null) {
				mapAccess = new Dictionary<int, List<MapStoreData>>();
				
				foreach (MapStoreData mapDat in PlayerStoreData.Instance.mapData) {
					int sceneID = MapData.GetSceneID(mapDat.mapID);
					
					if (!mapAccess.ContainsKey(sceneID))
						mapAccess.Add(sceneID, new List<MapStoreData>());
					
					mapAccess[sceneID].Add(mapDat);
				}
			}
			
			return mapAccess;
		}
	}
	
	/// <summary>
	/// Static, so the flag persists across scene loads; it starts false.
	/// </summary>
	public static bool ReBackNeedRestorePanel {
		set {
			_reBackNeedRestorePanel = value;
		} get {
			return _reBackNeedRestorePanel;
		}
	}
	private static bool _reBackNeedRestorePanel = false;
}
