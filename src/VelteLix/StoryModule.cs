/*
 * Intro story screen shown before the main menu. init makes each story label transparent and fills
 * it from the "Story" script. show starts BeginSceneAndInit, which for some pay channels and
 * stores first shows the company splash for two seconds, then starts PlayStory. PlayStory fades in
 * up to six lines and loads MainMenu, while the close button stops it and loads MainMenu at once;
 * _swithScene lets only the first of these load.
 */
using UnityEngine;
using System.Collections;

namespace VelteLix
{
	public class StoryModule : MonoModuleInterface
	{
			
		private static StoryModule _instance = null;

		public static StoryModule instance
		{
			get
			{
				if (_instance == null)
				{
					// if not found from scene, create a new from prefab
					_instance = ModuleManager.getModule("StoryView", true) as StoryModule;
					_instance.init();
				}
				
				return _instance;
			}
		}
		
		
		Events _event;
		
		private StoryView _root;
		
		private TextScript narrativeScripts;

		private bool _swithScene;
		
		public UILabel[] StoryLabels;
		
		/// <summary>
		/// Seconds per story line, used as both fade time and wait: six lines take 12 seconds, plus
		/// 1 more before MainMenu loads.
		/// </summary>
		private float lineInterval=2;
		
		void Start() 
		{
			init();
		}
		
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
			
			_instance = null;
		}
		
		//初始化StoryModule模块必须初始化的UI和数据
		protected override bool init()
		{
			if (!base.init())
				return false;
			
			initWindow("StoryView");
			
			//layer参数用于选择UI主体的UI层，这样就可以保证更新消息永远处于最上层
			_root = view as StoryView;
			_root.layer = MonoUIInterface.BottomLayer;
			
            _root.addEvent(_root.CloseButton, Events.MOUSE_CLICK, new Dispatcher.Method(closeClick));


			narrativeScripts = StaticGameScripts.GetSceneScript("Story");
			for (int i = 0; i < StoryLabels.Length; i++)
			{
				if(StoryLabels[i]==null) 
				{
					continue;
				}
				
				StoryLabels[i].alpha = 0;	
				
				// Keys are "Begin1" followed by the one-based index, so label 0 reads "Begin11"
				// and label 1 reads "Begin12".
				StoryLabels[i].text=narrativeScripts.GetScript("Begin1"+(i+1));
				
				
			}

			Debug.Log("StoryModule start");
			return true;
		}
		
        //关闭按钮相应
		private void closeClick(Events evt)
		{
            // Stopping by name works because PlayStory is started by name; BeginSceneAndInit is
            // not stopped, so closing during the splash can still let PlayStory start, and
            // _swithScene keeps it from loading MainMenu a second time.
            StopCoroutine("PlayStory");
            EnterMainMenu();
        }


		//根据选择的模式干不同的事情
		private IEnumerator BeginSceneAndInit()
		{
			// timeScale is reset to 1 so the scaled WaitForSeconds calls here and in PlayStory
			// advance.
			Time.timeScale = 1.0f;

            if (GameData.PTDesc == string.Empty)
            {
    			CommonFunction.getMobilePhoneType();
    		}
			
			_root.CompanyContainer.SetActive(false);
			_root.StoryContainer.SetActive(true);
			if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.EgamePay || GameData.PTDesc == "应用汇" || GameData.PTDesc == "安智市场" || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileMMPay)	
			{
                _root.StoryContainer.SetActive(false);
				_root.CompanyContainer.SetActive(true);
				yield return new WaitForSeconds(2);
				_root.StoryContainer.SetActive(true);
				_root.CompanyContainer.SetActive(false);
			}

			Debug.Log ("PlayStory");
			StartCoroutine("PlayStory");

		}
		

		private IEnumerator PlayStory()
		{
			_root.StoryContainer.SetActive(true);
			_root.CompanyContainer.SetActive(false);
			//为了播放音乐对其进行初始化
            GlobalPlayerInfo.instance.GetComponent<SoundFXController>().Play();
			
			Screen.orientation = ScreenOrientation.Landscape;

			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;

			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			
			//播放主要的剧情: 每次展示一句话
			for (int i = 0; i < 6; i++)
			{
				// StoryLabels must hold at least six entries or this index throws; null entries
				// are skipped without waiting.
				if(StoryLabels[i]==null) continue;
				
				StoryLabels[i].alpha = 0;
				TweenAlpha.Begin(StoryLabels[i].gameObject,lineInterval, 1);

				yield return new WaitForSeconds(lineInterval);
			}

			yield return new WaitForSeconds(1);

			EnterMainMenu();
		}

		private void EnterMainMenu()
		{
			if (_swithScene)
				return;
			_swithScene = true;
			SceneTools.LoadLevel("MainMenu");
		}
		
		public override void show()
		{
			base.show();

			// The object is activated first because StartCoroutine cannot start on an inactive
			// GameObject.
			if(!gameObject.activeSelf){
				gameObject.SetActive(true);
			}

			_root.CompanyContainer.SetActive(false);
			_root.StoryContainer.SetActive(true);


			Debug.Log("show InitScene");
			StartCoroutine(BeginSceneAndInit());
		}


		public override void hide()
		{
			base.hide();
		}

	}
}
