/*
 * Popup offering one recommended game: setMsg stores the description and URL, updates the label
 * when the view exists and shows the popup. Yes opens the stored URL and No calls TSWindowHandle;
 * both then hide.
 */
using UnityEngine;

namespace VelteLix
{
	public class MoreGameModule : MonoModuleInterface
	{
		public MoreGameModule ()
		{
		}
		private static MoreGameModule _instance;
		Events _event;
		private MoreGameView _root;
		private string gameDesc=string.Empty;
		private string gameUrl=string.Empty;
		public bool haveGameTS=false;
		public static MoreGameModule instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = ModuleManager.getModule("MoreGameView", true) as MoreGameModule;
					_instance.init();
				}
				
				return _instance;
			}
		}

		void Start(){
			init();
		}

		protected override bool init()
		{
			if (!base.init())
				return false;
			
			initWindow("MoreGameView");
			
			//layer参数用于选择UI主体的UI层，这样就可以保证更新消息永远处于最上层
			_root = view as MoreGameView;
			_root.layer = MonoUIInterface.MiddleLayer;
			
			//给按钮添加事件
			_root.addEvent(_root.NoButton, Events.MOUSE_CLICK, new Dispatcher.Method(noBtnClick));
			_root.addEvent(_root.YesButton, Events.MOUSE_CLICK, new Dispatcher.Method(yesBtnClick));
			// gameDesc is still empty here unless setMsg ran before init; setMsg refreshes the
			// label later.
			_root.MoreGameDesc.text=gameDesc;
			_root.YesLabel.text =StaticGameScripts.GetSceneScript("Setting").GetScript("Yes");
			_root.NoLabel.text=StaticGameScripts.GetSceneScript("Setting").GetScript("No");
			return true;
		}

		/// <summary>
		/// Through instance, init has already run and _root is set; the null check covers a call
		/// before Start.
		/// </summary>
		public void setMsg(string desc, string url){
			Debug.Log("~~~~~~~~desc:"+desc+"            "+url);
			 gameDesc = desc;
			 gameUrl = url;
			if(_root!=null){
				_root.MoreGameDesc.text=gameDesc;
			}
			show ();
		}
		
		private void noBtnClick(Events evt){
			GameData.eventHandleFunction.TSWindowHandle();
			hide();
		}
		
		private void yesBtnClick(Events evt){
			// OpenURL receives an empty string when setMsg was never called.
			Application.OpenURL(gameUrl);
			hide();

		}

		public override void show()
		{
			base.show();
			// hide removes the click handlers, so each show adds them again.
			_root.addEvent(_root.NoButton, Events.MOUSE_CLICK, new Dispatcher.Method(noBtnClick));
			_root.addEvent(_root.YesButton, Events.MOUSE_CLICK, new Dispatcher.Method(yesBtnClick));
		}

		public override void hide()
		{
			base.hide();
			// Click handlers are removed on hide; show adds them again.
			_root.removeEvent(_root.NoButton, Events.MOUSE_CLICK, new Dispatcher.Method(noBtnClick));
			_root.removeEvent(_root.YesButton, Events.MOUSE_CLICK, new Dispatcher.Method(yesBtnClick));
		}

	}
}
