/*
 * Gift-pack panel that lists several packs and lets the player buy one of them directly with
 * diamonds. init builds the window, fills the labels from the "GiftName" scripts and wires one
 * handler per button; free builds get the "1" label variants and an empty description. Every show
 * reruns checkBtn, so packs already owned drop out and the rest close up. A purchase goes through
 * buyLolitaGift, an optional confirm alert, then buyLolitaGiftLuoji, which either pays in
 * giveLolitaGift or hands off to the recharge flow with GameData.buyTypeGlobal set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
    public class LolitaGiftModule : MonoModuleInterface
    {
        private static LolitaGiftModule _instance = null;
        /// <summary>
        /// First access fetches the module through ModuleManager and initialises it; if the result
        /// is not a LolitaGiftModule the cast yields null and the init call throws.
        /// </summary>
        public static LolitaGiftModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("LolitaGiftView", true) as LolitaGiftModule;
                    _instance.init();
                }
                return _instance;
            }
        }
    
        Events _event;
    
        private LolitaGiftView _root;

        GlobalPlayerInfo playerInfo;

        /// <summary>
        /// One-shot flag: when set, the next close only clears it instead of offering the gift bag.
        /// </summary>
        bool isLevelViewEnter=false;
        public bool IsLevelViewEnter
        {
            get{ return isLevelViewEnter;}
            set{ isLevelViewEnter = value;}
        }
        /// <summary>
        /// Price in diamonds; buyLolitaGiftLuoji overwrites it with GameConstants.maxDiamond
        /// whenever rechargeTopMoney is true, and nothing in this class sets it back.
        /// </summary>
        int lolitaGiftPrice=150;
        
        void Start()
        {
            init();
        }
    
        /// <summary>
        /// Clearing the static lets the next instance access fetch and initialise a fresh module.
        /// </summary>
        protected override void  OnDestroy()
        {
            base.OnDestroy();
            _instance = null;
        }
    
    
        protected override bool init()
        {
            if (!base.init())
                return false;
            
            // The window must exist before view is cast to _root, and monoInit below needs _root.
            initWindow("LolitaGiftView");
            _root = view as LolitaGiftView;
            _root.layer = MonoUIInterface.TopLayer;
            monoInit();
            Debug.Log("LolitaGiftView start");
            
            return true;
        }
        
        void monoInit()
        {
            // checkBtn runs before the labels and handlers are set, so owned packs are hidden and
            // the remaining entries shifted before the panel is first used.
            checkBtn();
            
            if(GameData.isFree)
            {
				_root.RechageGiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("RechageGift1");
				_root.WenNiGiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("WenNiGift1");
				_root.SlayerGiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("SlayerGift1");
				_root.LolitaGiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("LolitaGift1");
				_root.GiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("Gift");
				_root.Label.text = string.Empty;
				_root.BuyLolitaLabel.text = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes1");
            }
            else
            {
    			_root.RechageGiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("RechageGift");
    			_root.WenNiGiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("WenNiGift");
    			_root.SlayerGiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("SlayerGift");
    			_root.LolitaGiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("LolitaGift");
    			_root.GiftLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("Gift");
    			
    			_root.Label.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("LolitaGiftDes");
    			_root.BuyLolitaLabel.text = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes");
            }
			
			// Handlers are added once here; show and hide in this class neither add nor remove
			// them.
			_root.addEvent(_root.btn_CloseGain, Events.MOUSE_CLICK, new Dispatcher.Method(closeClick));
			_root.addEvent(_root.btn_BuyLolita, Events.MOUSE_CLICK, new Dispatcher.Method(buyLolitaGiftPanel));
			_root.addEvent(_root.Gift, Events.MOUSE_CLICK, new Dispatcher.Method(showGiftPackgeView));
			_root.addEvent(_root.RechageGift, Events.MOUSE_CLICK, new Dispatcher.Method(showRechageGiftView));
			_root.addEvent(_root.SlayerGift, Events.MOUSE_CLICK, new Dispatcher.Method(showSlayerGiftView));
			_root.addEvent(_root.WenNiGift, Events.MOUSE_CLICK, new Dispatcher.Method(showWenNiGiftView));
        }
        
        /// <summary>
        /// Close hides the panel, hides the render-texture role and restores rotation. Outside a
        /// gift task it then either consumes the IsLevelViewEnter flag or, when checkGetGift allows
        /// and no gift window has opened yet, opens the gift bag once and sets recvGiftWin so later
        /// closes skip it.
        /// </summary>
        private void closeClick(Events evt)
        {
            hide();
			CommonFunction.HideRenderTextureRole();
			if(GameData.eventHandleFunction!=null)
				GameData.eventHandleFunction.SetActiveRotate(true);
			if (!PlayerStoreData.Instance.isGiftTask)
            {
			    if(!IsLevelViewEnter)
    			{
        			if(PlayerStoreData.Instance.checkGetGift()&&GameData.eventHandleFunction!=null&&!GameData.recvGiftWin)
    	            {
    	                GameData.eventHandleFunction.GiftBagClick();
    	                GameData.recvGiftWin = true;
    	            }
    			}
    			else
    			{
    			    IsLevelViewEnter=false;
    			}
			}
        }
		
		/// <summary>
		/// Switch handlers hide this panel at once, skipping the gift-bag check of the close path,
		/// and show the target module immediately.
		/// </summary>
		private void showGiftPackgeView(Events evt){
			immediatelyHide();
			CommonFunction.HideRenderTextureRole();
			GiftTaskModule.instance.immediatelyShow();
		}
		private void showRechageGiftView(Events evt){
			immediatelyHide();
			CommonFunction.HideRenderTextureRole();
			FirstChongZhiModule.instance.immediatelyShow();
			
		}
		/// <summary>
		/// The pairs 3,31 and 4,52 passed here carry the gun IDs 31 and 52 that checkBtn tests for
		/// the Slayer and WenNi entries.
		/// </summary>
		private void showSlayerGiftView(Events evt){
			immediatelyHide();
			CommonFunction.ShowRenderTextureRole(null,null,3,31, true,0);
			SlayerGiftModule.instance.immediatelyShow();
		}
		private void showWenNiGiftView(Events evt){
			immediatelyHide();
			CommonFunction.ShowRenderTextureRole(null,null,4,52, true,0);
			WenNiGiftModule.instance.immediatelyShow();
		}
	
		private void buyLolitaGiftPanel(Events evt)
        {
			buyLolitaGift();
        }
		
		/// <summary>
		/// With rechargeTwoAlert true the player first confirms the description in an alert, and
		/// the confirm callback buys with showFlag false; otherwise the purchase starts at once
		/// with showFlag true. The flag only reaches buyMoney.
		/// </summary>
		public void buyLolitaGift()
		{
			if (CommonFunction.rechargeTwoAlert())
			{
				AlertModule.instance.confirm(StaticGameScripts.GetSceneScript("GiftName").GetScript("LolitaGiftDes") + "?", new Dispatcher.Method(this.buyLolitaGiftCallBack), null);
			}
			else
			{
				this.buyLolitaGiftLuoji(true);
			}
		}
		
		private void buyLolitaGiftCallBack(Events evt)
		{
			this.buyLolitaGiftLuoji(false);
		}

		/// <summary>
		/// Example: with price 150 and 200 diamonds, giveLolitaGift deducts 150; with 100 diamonds,
		/// buyTypeGlobal is set to LolitaGift and buyMoney is called with the pack's name and
		/// description instead.
		/// </summary>
		private void buyLolitaGiftLuoji(bool showFlag)
		{
			if(CommonFunction.rechargeTopMoney()){
				this.lolitaGiftPrice = GameConstants.maxDiamond;
			}
			Debug.Log("调用购买萝莉萝莉支付接口~");
			if(PlayerStoreData.Instance.Diamond >=lolitaGiftPrice){
				this.giveLolitaGift();
			}else{
				GameData.buyTypeGlobal=BuyType.LolitaGift;
				CommonFunction.buyMoney(true, StaticGameScripts.GetSceneScript ("GiftName").GetScript ("LolitaGift"),StaticGameScripts.GetSceneScript ("GiftName").GetScript ("LolitaGiftDes"),showFlag);
			}
		}
		//购买萝莉萝莉
		void giveLolitaGift()
		{	
			// Success path: diamonds are deducted by passing a negative amount, then the character
			// is unlocked, gun 41 is granted and equipped, and that character becomes the selected
			// hero.
			Debug.Log("购买成功萝莉礼包后回调~");
			PlayerStoreData.Instance.setDiamond(-this.lolitaGiftPrice , PlayerStoreData.ConsumptionType.BuyGiftPackage, "萝莉礼包");
			CommonFunction.ShowSuccess (StaticGameScripts.GetSceneScript ("Shop").GetScript ("BuyPackageSuccess"),true);
			Counter.OnUnlockChar(2);
			// charData[1] is the entry unlocked here, while Counter, selectedCharID and
			// unLockHeroScore are all given 2 in this purchase.
			PlayerStoreData.Instance.charData[1].isLocked=false;
		    PlayerStoreData.Instance.SaveData();//保存萝莉萝莉购买数据
		    PlayerStoreData.Instance.BuyGun(41); 
			
			PlayerStoreData.Instance.selectedCharID = 2;//选角界面选择萝莉萝莉
			PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 41;
		    FightRankDataManager.Instance.unLockHeroScore(2);

		    GameObject player = CommonFunction.getMainPlayer(true);
            // The spawned main player is despawned only when a previous level name is recorded and
            // that name is not SelectHero.
            if (player != null && GlobalPlayerInfo.instance.lastLevelName != string.Empty && GlobalPlayerInfo.instance.lastLevelName != "SelectHero")
            {               
                GamePool.despawn(player);
            }

            // Saved again because the first save came before BuyGun, the hero selection and the
            // gun change.
            PlayerStoreData.Instance.SaveData();
			
			hide();
			if(GameData.eventHandleFunction!=null)
			    GameData.eventHandleFunction.SetActiveRotate(true);
			
			SelectHeroModule.instance.initShowHero(PlayerStoreData.Instance.selectedCharID);
	    }
	    
	    /// <summary>
	    /// Same null-guarded rotation restore used by closeClick and giveLolitaGift.
	    /// </summary>
	    void GoWorkRotateHero()
        {
            if(GameData.eventHandleFunction!=null){
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

		void errorInfo()
        {
			CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorDesc"),true,false,true);
        }
		
		/// <summary>
		/// Scans the gun pack once for gun IDs 52, 31 and 41, then hides the first-recharge entry
		/// and each pack whose character is unlocked and whose gun is owned. Each hidden entry
		/// shifts every entry after it left by 150 local units, so with the recharge and WenNi
		/// entries hidden the Gift entry ends up 300 to the left. The activeSelf checks keep
		/// repeated calls from show from shifting twice.
		/// </summary>
		public void checkBtn()
		{
			
			bool wenNiGift=false;
			bool slayerGift=false;
			bool lolitaGift=false;

			List<CharacterArmData> _gunPack=PlayerStoreData.Instance.gunPack;
			for(int n=0;n<_gunPack.Count;n++)
			{
				if(_gunPack[n].id==52)
					wenNiGift=true;
				if(_gunPack[n].id==31)
					slayerGift=true;
				if(_gunPack[n].id==41)
					lolitaGift=true;
			}
			
			// ShouChongGiftType 2 removes the first-recharge entry, the first entry in this shift
			// order.
			if(PlayerStoreData.Instance.ShouChongGiftType==2&&_root.RechageGift.gameObject.activeSelf)
			{
				_root.RechageGift.gameObject.SetActive(false);
				_root.WenNiGift.transform.localPosition=new Vector3(_root.WenNiGift.transform.localPosition.x-150,_root.WenNiGift.transform.localPosition.y,_root.WenNiGift.transform.localPosition.z);
				_root.SlayerGift.transform.localPosition=new Vector3(_root.SlayerGift.transform.localPosition.x-150,_root.SlayerGift.transform.localPosition.y,_root.SlayerGift.transform.localPosition.z);
				_root.LolitaGift.transform.localPosition=new Vector3(_root.LolitaGift.transform.localPosition.x-150,_root.LolitaGift.transform.localPosition.y,_root.LolitaGift.transform.localPosition.z);
				_root.Gift.transform.localPosition=new Vector3(_root.Gift.transform.localPosition.x-150,_root.Gift.transform.localPosition.y,_root.WenNiGift.transform.localPosition.z);
			}
			if(!PlayerStoreData.Instance.charData[3].isLocked&&wenNiGift&&_root.WenNiGift.gameObject.activeSelf)
			{
				_root.WenNiGift.gameObject.SetActive(false);
				_root.SlayerGift.transform.localPosition=new Vector3(_root.SlayerGift.transform.localPosition.x-150,_root.SlayerGift.transform.localPosition.y,_root.SlayerGift.transform.localPosition.z);
				_root.LolitaGift.transform.localPosition=new Vector3(_root.LolitaGift.transform.localPosition.x-150,_root.LolitaGift.transform.localPosition.y,_root.LolitaGift.transform.localPosition.z);
				_root.Gift.transform.localPosition=new Vector3(_root.Gift.transform.localPosition.x-150,_root.Gift.transform.localPosition.y,_root.WenNiGift.transform.localPosition.z);
			}
			if(!PlayerStoreData.Instance.charData[2].isLocked&&slayerGift&&_root.SlayerGift.gameObject.activeSelf)
			{
				_root.SlayerGift.gameObject.SetActive(false);
				_root.LolitaGift.transform.localPosition=new Vector3(_root.LolitaGift.transform.localPosition.x-150,_root.LolitaGift.transform.localPosition.y,_root.LolitaGift.transform.localPosition.z);
				_root.Gift.transform.localPosition=new Vector3(_root.Gift.transform.localPosition.x-150,_root.Gift.transform.localPosition.y,_root.WenNiGift.transform.localPosition.z);
			}
			if(!PlayerStoreData.Instance.charData[1].isLocked&&lolitaGift&&_root.LolitaGift.gameObject.activeSelf)
			{
				_root.LolitaGift.gameObject.SetActive(false);
				_root.Gift.transform.localPosition=new Vector3(_root.Gift.transform.localPosition.x-150,_root.Gift.transform.localPosition.y,_root.WenNiGift.transform.localPosition.z);
			}
			
		}
		
		
		/// <summary>
		/// show and immediatelyShow both rerun checkBtn, so a pack bought since the last opening is
		/// hidden; the null check covers a show before init has set _root.
		/// </summary>
		public override void show()
		{
			base.show();
			selfShow();
		}
		
		public override void immediatelyShow()
		{
			base.immediatelyShow();
			selfShow();
		}
		
		private void selfShow()
		{
			if (_root != null)
			    checkBtn();
		}
		
		public override void hide()
		{
			base.hide();
		}
    
    }
}
