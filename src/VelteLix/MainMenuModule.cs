/*
 * Title-screen module for the main menu. init locks the screen to landscape, wires the Go, 360
 * login, guest login and background buttons, swaps in an iPad background, hides both login buttons
 * and requests the recommended-games list. Go, guest login and background clicks all run
 * ClickEventDelayActive. It refreshes fight-rank data and prepares GooglePlay product IDs. Unless
 * firstPlayGameGoBattle returns true, it then checks the expiry date, shows the loading view and
 * loads the SelectHero scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


namespace VelteLix
{

	public class MainMenuModule : MonoModuleInterface
	{
		private static MainMenuModule _instance = null;

		/// <summary>
		/// First access fetches and initialises the module; OnDestroy clears the static so a later
		/// access repeats this.
		/// </summary>
		public static MainMenuModule instance
		{
			get
			{
				if (_instance == null)
				{
					// if not found from scene, create a new from prefab
					_instance = ModuleManager.getModule("MainMenuView", true) as MainMenuModule;
					_instance.init();
				}
				
				return _instance;
			}
		}


		Events _event;
		
		private MainMenuView _root;

		void Start() 
		{
			init();
		}


		protected override void OnDestroy()
		{
			base.OnDestroy();
			
			_instance = null;
		}


		protected override bool init()
		{
			if (!base.init())
				return false;
			
			initWindow("MainMenuView");
			// Forces landscape and limits any autorotation to the two landscape orientations.
			Screen.orientation = ScreenOrientation.Landscape;

			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;

			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;

			_root = view as MainMenuView;
			_root.layer = MonoUIInterface.BottomLayer;

			_root.addEvent(_root.ButtonGo, Events.MOUSE_CLICK, new Dispatcher.Method(touchClick));
			_root.addEvent(_root.btnThreeSixtyLogin, Events.MOUSE_CLICK, new Dispatcher.Method(threeSixtyLoginClick));
			_root.addEvent(_root.btnYouKeLogin, Events.MOUSE_CLICK, new Dispatcher.Method(youKeLoginClick));
			
            _root.WarningLabel.text=StaticGameScripts.GetSceneScript("MainMenu").GetScript("WarnTipsPlayer");
  
            // The phone type is looked up only while PTDesc is still empty.
            if(GameData.PTDesc == string.Empty)
            {
    			CommonFunction.getMobilePhoneType();
            }

            if(CommonFunction.getiPhoneOriPad()){
                _root.BgImage.GetComponent<UITexture>().mainTexture=SceneTools.LoadResources("Texture/BG/ipadBG") as Texture;
            }

			// Both login buttons are hidden, so while this holds only Go and the background start
			// the game.
			_root.btnThreeSixtyLogin.gameObject.SetActive(false);
			
			_root.btnYouKeLogin.gameObject.SetActive(false);
			_root.ButtonGo.gameObject.SetActive(true);
			_root.addEvent(_root.BgImage, Events.MOUSE_CLICK, new Dispatcher.Method(bgImageClick));

			// The recommended-games request is sent on every init, not on each show.
			MoreGameManager.instance.getMoreGameFromServer();
            Debug.Log("MainMenuModule start");
			return true;

		}

		public override void show()
		{
			base.show();
		}


		public override void hide()
		{
			base.hide();
		}

		private void touchClick(Events evt)
		{
			StartCoroutine(ClickEventDelayActive());

		}

		/// <summary>
		/// Android-only call into the current activity's doSdkLogin with the argument "0"; the
		/// using blocks dispose both Java references afterwards.
		/// </summary>
		private void threeSixtyLoginClick(Events evt)
		{
			Debug.Log("threeSixtyLoginClick");
            using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
                using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
                   jo.Call("doSdkLogin",new object[1] { "0" });
                }
            }
		}

		private void youKeLoginClick(Events evt)
		{
			StartCoroutine(ClickEventDelayActive());
		}

		private void bgImageClick(Events evt)
		{
			StartCoroutine(ClickEventDelayActive());
		}

		private IEnumerator ClickEventDelayActive()
		{
			GlobalPlayerInfo globalPlayer = GlobalPlayerInfo.instance;
			// Fight-rank data is loaded before firstPlayGameGoBattle and again before entering
			// SelectHero, so that scene starts from freshly loaded data.
			npcFightUpdate();

            initGooglePlayInAPP();

			if(!CommonFunction.firstPlayGameGoBattle()){

                npcFightUpdate();
                
                // DateTime.Parse uses the current culture and throws if GameEndDate cannot be
                // parsed; past that date only release builds continue, while other builds log and
                // show the upgrade message.
                DateTime EndData=System.DateTime.Parse(GameConstants.GameEndDate);
                if (DateTime.Now<EndData||GameData.isRelease)
                {
                	globalPlayer.currentGameMode = GameMode.SingleMission;
                	// GlobalPlayerInfo is kept across the scene load, and the loading view is
                	// shown and given half a second before the async load starts.
                	UnityEngine.Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
                	yield return StartCoroutine(ShowLoadingState());
                	SceneTools.LoadLevelAsync("SelectHero");
                }
                else
                {
                    Debug.Log("Game Over Time : "+GameConstants.GameEndDate);
                	CommonFunction.pushMessage("有新版本的游戏，请升级游戏! "+GameConstants.GameEndDate,true,false,true);
                }

			}
			yield break;

		}

		/// <summary>
		/// 在Android平台或IOS平台下GooglePlay计费方式需要对客户端进行验证，首先需要获取客户端的所有产品ID。在登录操作中进行。
		/// uid是玩家的唯一标识，当前操作是在玩家玩第一场游戏时进行操作（玩家第一次进入游戏，在主场景界面点击单机后转到模式选择界面，此时发起请求）。
		/// 如果不是第一次进入游戏，每进入一次模式选择界面，系统都会向服务器发请求，获取玩家开启的任务场数，但此事向服务器端请求内容不变，所以只需在玩家第一次进入游戏
		/// 的时候向服务器端发送请求，在以后玩家方可玩游戏不必在重复发送请求获取产品ID（因为产品ID不会发生变化）
		/// </summary>
		private void initGooglePlayInAPP()
		{
            Debug.Log("initGooglePlayInAPP1");
		    // Only the GooglePlay channel fetches product IDs; other pay channels do nothing here.
		    if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.GooglePlay)
            {
                Debug.Log("initGooglePlayInAPP2");
                AllRechargeOrder.GetGooglePlayIDForPackage();
            }
		}

		/// <summary>
		/// 由于敌人十分要数据是通过不同的关卡不同时间都接受到的，没法保证数据保存在客户端选择地图时没法保证所有数据对齐，
		/// 使用此方法后，保证数据为当玩家开始闯关时的数据，不然算法上无法确定数据。大概是 PlayerStoreData实现IEncrypt接口后的BUG对象持久化不更新
		/// </summary>
		private void npcFightUpdate()
		{
			// Before initFightRank is set the data comes from bundled resources; afterwards it is
			// decrypted from FightRankData.txt under persistentDataPath.
			if (!PlayerStoreData.Instance.initFightRank)
			{
				FightRankDataManager.Instance.readResouseFightRank();

			}
			else
			{
				FightRankDataManager.Instance.DecryptAndDeserialize(Application.persistentDataPath + "/" + "FightRankData.txt");
			}
		}


        private IEnumerator ShowLoadingState()
        {
            MonoModuleInterface module = ModuleManager.getModule("LoadingMonoView", true);
            // Without a loading view the coroutine ends at once and the caller loads the scene
            // with no loading screen.
            if (module == null)
            {
                Debug.Log("LoadingMonoView is null");
                yield break;
            }

            module.show();

			yield return new WaitForSeconds(0.5f);

        }
	}
}
