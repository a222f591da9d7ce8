/*
 * Handles menu and hub button events: it opens function panels, switches scenes, and runs the gift
 * and hero-unlock purchases. Start registers this instance in GameData.eventHandleFunction,
 * decides whether the gift button should flash, and either shows the more-games message or queues
 * a login or activity popup on BatchManager. Most panels open through InstantiateFunctionPanel,
 * which turns off hero rotation and prefers a registered mono module before spawning from GamePool
 * under the UI camera. Scene switches usually show the Loading panel, keep GlobalPlayerInfo alive
 * with DontDestroyOnLoad, and write lastLevelName or nextLevelName so the next scene knows where
 * to return. Shared state lives in static GameData flags and the PlayerStoreData singleton, which
 * many handlers read and write.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using NetTime;
using VelteLix;

public class EventHandleFunction : MonoBehaviour {
	private GameObject BuyToken;
	/// <summary>
	/// Set in Start when a reward can be claimed. Update reads it to drive the flashing. Only Start
	/// writes it, so once set, flashing lasts for the life of the component.
	/// </summary>
	private bool isFlash;
	/// <summary>
	/// Normal and press are the two textures FlashInterval swaps on the gift button's child
	/// UITexture.
	/// </summary>
	private Texture Normal;
	private Texture press;
	/// <summary>
	/// Found by name "GiftBack" in Start. FlashInterval reads its child UITexture.
	/// </summary>
	private GameObject Giftbtn;
	private string CurrName;
	/// <summary>
	/// Cached in Start. GoEndLess, GoEndLessClone and sureToEndLess read it, so they need Start to
	/// have run first.
	/// </summary>
	private GlobalPlayerInfo globalPlayer;
	
	//标记修改昵称ui面板未实例化
	private GameObject PlayerNamePanelClone = null;
	//战斗场景的Manger
	protected BattleSceneManager sceneManager;
	/// <summary>
	/// Lazy lookup of the battle manager. It returns null whenever no object named
	/// "BattleSceneManager" exists, even if one was cached earlier. A destroyed cached component
	/// compares as false, so it is looked up again.
	/// </summary>
	protected BattleSceneManager SceneManager{
		get{
			if(GameObject.Find("BattleSceneManager")==null) return null;
			if(!sceneManager){
				sceneManager=GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
			}
			return sceneManager;
		}
	}
	// Use this for initialization
	void Start () {
		globalPlayer=GlobalPlayerInfo.instance;
		// Every Start resets the mode to single mission. Endless mode is set again only just
		// before its scene load.
		globalPlayer.currentGameMode=GameMode.SingleMission;
		// Registering here lets static callbacks such as ShowLoginGiftMethod, and other
		// components, reach this instance.
		GameData.eventHandleFunction=this;
		CurrName=string.Empty;
		Giftbtn=GameObject.Find("GiftBack");		
		Normal=SceneTools.LoadResources("Texture/Achievement/bg_sign") as Texture;
		press=SceneTools.LoadResources("Texture/Achievement/bg_sign_2") as Texture;
		BuyToken=SceneTools.LoadResources("FunctionPanel/BuyTokenItemPanel") as GameObject;
		isFlash=false;	
		if(CheckTimeForReward()){
			isFlash=true;
		}
		// MoreGameTs clears haveGameTS, so the message is shown once. On that path no login or
		// activity popup is queued.
		if(GameData.haveGameTS){
			MoreGameTs();
		}
		else{
			//如果活动活动已经结束或者是主角未解锁时需要相应更改操作
			TSWindowHandle();
		}
	}

	/// <summary>
	/// Before GameConstants.ActivityEndDate, a fresh entry (empty lastLevelName) on any map other
	/// than 6601 queues ActivityMethod. Every other case queues ShowLoginGiftMethod. DateTime.Parse
	/// throws if the constant is not a valid date.
	/// </summary>
	public void TSWindowHandle(){
		System.DateTime dtActivity, nowDate;
		dtActivity=System.DateTime.Parse(GameConstants.ActivityEndDate);
		// The comparison uses local device time, not network time.
		nowDate=System.DateTime.Now;
		//该游戏中没有活动 或者活动进来的  更改为登录奖励的回调
		if(nowDate<dtActivity)
		{
			if(GlobalPlayerInfo.instance.lastLevelName==string.Empty&&GlobalPlayerInfo.instance.currentMapID!=6601)
				BatchManager.instance.addTask(null,ActivityMethod,1f,true);
			else{
				BatchManager.instance.addTask(null,ShowLoginGiftMethod,1f,true);
			}
		}
		else
		{
			BatchManager.instance.addTask(null,ShowLoginGiftMethod,1f,true);
		}
	}
	
	// Update is called once per frame
	void Update () {	
		if(isFlash && !IsInvoking("FlashInterval")){
			// One call is queued at a time, so the gift button changes its texture every half second.
			Invoke("FlashInterval",0.5f);
		}
	}	
	#region ///全局通知

	/// <summary>
	/// The GameData.activityGiftPanel flag lets the hero-gift check open only once for as long as
	/// the flag stays true.
	/// </summary>
	private void ActivityMethod(Events evt)
	{
		if(!GameData.activityGiftPanel )
		{
			GameData.activityGiftPanel = true;
			checkAlertHeroGiftPanel(true);
		}
	}
	
	/// <summary>
	/// Static, so it can reach the panels only through GameData.eventHandleFunction. It returns
	/// early when the player comes back from SelectLevel. Setting recvGiftWin after opening keeps
	/// the daily sign panel from opening a second time.
	/// </summary>
	static private void ShowLoginGiftMethod(Events evt){
		Debug.Log("弹出登录奖励对话框:"+GlobalPlayerInfo.instance.nextLevelName);
		if(GlobalPlayerInfo.instance.lastLevelName == "SelectLevel")
			return;
		if(PlayerStoreData.Instance.checkGetGift() &&  GameData.eventHandleFunction!=null && !GameData.recvGiftWin)
		{
			GameData.eventHandleFunction.GiftBagClick ();
			GameData.recvGiftWin = true;
		}
	}
	#endregion
	/// <summary>
	/// Example: the first call sets flashCount to 1 (odd), so the texture is Normal; the second
	/// call sets it to 2, so it is press; the third sets it back to Normal.
	/// </summary>
	void FlashInterval(){
		flashCount++;
		if(flashCount%2==0){
			Giftbtn.GetComponentInChildren<UITexture>().mainTexture=press;
		}
		else{
			Giftbtn.GetComponentInChildren<UITexture>().mainTexture=Normal;
		}
	}
	int flashCount=0;
	
	/// <summary>
	/// Registers this instance again if the global handler was cleared, so panels that call back
	/// through GameData.eventHandleFunction still work.
	/// </summary>
	private void SettingPanelClick(){
		if(GameData.eventHandleFunction==null)
		{
			GameData.eventHandleFunction=this;
		}
			
		InstantiateFunctionPanel("SettingMonoView");
	}
	/// <summary>
	/// panelGo must sit two levels below the panel root, because its grandparent is despawned. On
	/// map 6601 nothing more happens after closing. If the newbie gift panel was open, the recharge
	/// rebate panel follows. Otherwise, a fresh entry uses the same login-gift rule as
	/// ShowLoginGiftMethod.
	/// </summary>
	private void CloseHeroGiftPanelClick(GameObject panelGo){
		Debug.Log("CloseHeroGiftPanelClick:"+panelGo.name);
		GameData.eventHandleFunction.SetActiveRotate(true);
		GamePool.despawn(panelGo.transform.parent.parent.gameObject);
		if(GlobalPlayerInfo.instance.currentMapID == 6601)
			return;
		//如果打开的是新手礼包面板则需要在关闭测面板的时候打开充值返利面板
		if(GameData.heroGiftPanelFlag)
		{
			GameData.heroGiftPanelFlag = false;
			ChongZhiFanLiPanel();
		}
		else if(GlobalPlayerInfo.instance.lastLevelName == string.Empty && PlayerStoreData.Instance.checkGetGift() && GameData.eventHandleFunction!=null && !GameData.recvGiftWin)
		{
			GameData.eventHandleFunction.GiftBagClick ();
			GameData.recvGiftWin = true;
		}
	}
	
	/// <summary>
	/// Records a gift statistic and clears isDailyGift before opening the exclusive gift view.
	/// </summary>
	public void ExclusiveGiftClick(){
		SetActiveRotate (false);
		CommonFunction.gamePointHandle(GamePointState.GIFT_COUNT);				
		GameData.isDailyGift = false;
		InstantiateFunctionPanel("ExclusiveGiftView");
	}

	
	/// <summary>
	/// Calls the Java method "toZHW" on the current Android activity through UnityPlayer. The using
	/// blocks dispose both JNI references. This needs the Android player.
	/// </summary>
	public void showAiPaiSDK (){
		Debug.Log("showAiPaiSDK start");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("toZHW");
			}
		}
	}	
	
	/// <summary>
	/// Same bridge as showAiPaiSDK, but it calls "moreGame". The log text is the same as in
	/// showAiPaiSDK.
	/// </summary>
	public void showEgameMoreGame(){
		Debug.Log("showAiPaiSDK start");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("moreGame");
			}
		}
	}
	private void MoreGameTs(){
		GameData.haveGameTS = false;
		MoreGameModule.instance.setMsg(GameData.gameDesc,GameData.gameUrl);
	}
	/// <summary>
	/// If the redeem-code gift is already claimed, it shows the localized error message and does
	/// not open the redeem panel.
	/// </summary>
	private void DuiHuanMaClick(){
		if(GameData.eventHandleFunction==null)
		{
			GameData.eventHandleFunction=this;
		}
		
		SetActiveRotate(false);


		if (PlayerStoreData.Instance.haveDuiHuanGift) {
			CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorOne"),true,false,true);	
				return;
			}
		InstantiateFunctionPanel("DuiHuanMaView");

	}
	/// <summary>
	/// Opens the download panel. GoEndLess uses it when the first scene download is not finished
	/// yet.
	/// </summary>
	private void testLoadScence(){
		Debug.Log("testLoadScence");
		if(GameData.eventHandleFunction==null)
		{
			GameData.eventHandleFunction=this;
		}		
		InstantiateFunctionPanel("DownLoadTestPanel");
	}
	/// <summary>
	/// Also reached from the login-gift paths in ShowLoginGiftMethod and CloseHeroGiftPanelClick.
	/// </summary>
	public void GiftBagClick(){
		CommonFunction.gamePointHandle(GamePointState.GIFT_COUNT);
		InstantiateFunctionPanel("DailySignView");
	}
	public void DayGiftClick(){
		SetActiveRotate (false);
		CommonFunction.gamePointHandle(GamePointState.GIFT_COUNT);			
		GameData.isDailyGift = false;
		// The MasterSignPanel's "btn_Login" child is hidden, so this daily-gift entry shows the
		// panel without its login button.
		GameObject panel=InstantiateFunctionPanel("MasterSignPanel");
		GameObject loginButton=GameObjectUtil.findChild(panel,"btn_Login");
		GameObjectUtil.hide(loginButton);
	}
	
	private void AchieveClick(){
		CommonFunction.gamePointHandle(GamePointState.ACHIEVEMENT_COUNT);
		InstantiateFunctionPanel("AchievementView");		
	}
	/// <summary>
	/// lastLevelName records which scene opened the wheel. WheelGoBack loads that name to return.
	/// </summary>
	private void SelectHeroWheelClick(){
		CommonFunction.gamePointHandle(GamePointState.LUCKY_CHEEL_COUNT);
		InstansLoadingPreFab();	
		GlobalPlayerInfo.instance.lastLevelName="SelectHero";
		Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
		Application.LoadLevelAsync("LuckyWheel");		
	}
	
	/// <summary>
	/// Same entry as SelectHeroWheelClick, but it unloads unused assets first and returns to
	/// SelectLevel.
	/// </summary>
	private void SelectLevelWheelClick(){
		Resources.UnloadUnusedAssets();
		InstansLoadingPreFab();	
		GlobalPlayerInfo.instance.lastLevelName="SelectLevel";
		Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
		Application.LoadLevelAsync("LuckyWheel");
	}
	
	/// <summary>
	/// Both online branches end in ShowRankingList. ShowRankPanel sends QureyRankToServer again
	/// while online, so with a nickname the query is sent twice. Offline, only the localized
	/// message is shown.
	/// </summary>
	public void RankingList(){
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			Debug.Log("联网+玩家昵称："+PlayerStoreData.Instance.nickName);
			if(PlayerStoreData.Instance.nickName!=string.Empty)
			{
				Debug.Log("开始查询服务器排行榜！！");
				RankListManager.instance.QureyRankToServer();
				ShowRankingList();
			}
			else{
				ShowRankingList();
			}							
		}else{
			//没联网  给出提示或者是弹出排行榜
			CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"),true,false,true);			
			Debug.Log("没联网");
		}
	}
	
	private void dailyTaskClick(){
		CommonFunction.gamePointHandle(GamePointState.DAILY_TASK_COUNT);			
		if(PlayerStoreData.Instance.isNewTask)
			PlayerStoreData.Instance.isNewTask = false;
		InstantiateFunctionPanel("DailyTaskPanel");
	}
	
	/// <summary>
	/// Checks run in order. First, a first-charge type of 0 or 1 shows the first-charge view.
	/// Otherwise the first hero that is locked or missing its gun wins: charData[3] with gun 52,
	/// then [2] with 31, then [1] with 41. Example: all heroes unlocked, gun 52 owned, gun 31
	/// missing gives SlayerGiftView. checkAlertHeroGiftPanel tests the same pairs in reverse order.
	/// </summary>
	private void giftTaskClick(){
		GameData.showGift = false;
		CommonFunction.gamePointHandle(GamePointState.DAILY_TASK_COUNT);				
		PlayerStoreData.Instance.isGiftTask=true;
		bool noWenNiGun = true;
		bool noSlayerGun = true;
		bool noLolitaGun = true;
		List<CharacterArmData> outfitList = PlayerStoreData.Instance.gunPack;
		// One pass sets all three ownership flags. Duplicate entries of the same id do not change
		// the result.
		for(int i=0; i<outfitList.Count; i++)
		{
			if(outfitList[i].id == 52)
			{
				noWenNiGun = false;
			}
			if(outfitList[i].id == 31)
			{
				noSlayerGun = false;
			}
			if(outfitList[i].id == 41)
			{
				noLolitaGun = false;
			}
		}
		if(PlayerStoreData.Instance.ShouChongGiftType == 0 || PlayerStoreData.Instance.ShouChongGiftType == 1)
		{			
			InstantiateFunctionPanel("FirstChongZhiView");
		}
		
		else if(PlayerStoreData.Instance.charData[3].isLocked || noWenNiGun)
		{
			InstantiateFunctionPanel("WenNiGiftView");
			// The third argument is the charData index plus one, the same 1-based hero number that
			// selectedCharID uses. The fourth is the gun id.
			CommonFunction.ShowRenderTextureRole(null,null,4,52,true);
		}
		else if(PlayerStoreData.Instance.charData[2].isLocked || noSlayerGun)
		{
			InstantiateFunctionPanel("SlayerGiftView");
			CommonFunction.ShowRenderTextureRole(null,null,3,31,true);
		}
		else if(PlayerStoreData.Instance.charData[1].isLocked || noLolitaGun)
		{
			//显示萝莉的礼包
			InstantiateFunctionPanel("LolitaGiftView");
			CommonFunction.ShowRenderTextureRole(null,null,2,41,true);
		}
		else
		{				
				InstantiateFunctionPanel("GiftTaskView");
		}
	}
	
	/// <summary>
	/// Despawns the previous name panel first, so only one stays open. The field then tracks the
	/// new one.
	/// </summary>
	public void ShowPlayerName()
	{		
		if(PlayerNamePanelClone != null)
			GamePool.despawn(PlayerNamePanelClone);
		PlayerNamePanelClone = InstantiateFunctionPanel("PlayerNameView");
	}
	
	private void TiShiWarn(){
		InstantiateFunctionPanel("NetTishiPanel");
	}
	
	/// <summary>
	/// selectedCharID is 1-based, hence the minus one. A locked hero does nothing. Until the first
	/// scenes are downloaded, it sets the download flags and opens the download panel. Once online,
	/// it asks for the nickname if it is empty and checks again. Endless mode starts only if the
	/// nickname is then known; otherwise the name panel opens.
	/// </summary>
	public void GoEndLess()
	{
		if(PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID-1].isLocked)
			return;		
		Debug.Log("UNITY_ANDROID~~~~~");
		if(!PlayerStoreData.Instance.loadSceneFirstFlag)
		{
			GameData.isEndLessDownloadScene = true;
			// The pending download count is the number of scene entries in
			// CsConst.downLoadSceneFirst.
			GameData.currentDownLoadSceneCount = CsConst.downLoadSceneFirst.Length;
			testLoadScence();
			return;
		}
		else
		{		
			CommonFunction.gamePointHandle(GamePointState.ENDLESS_MODUL_COUNT);
			if (Application.internetReachability!=NetworkReachability.NotReachable)
			{
				if(PlayerStoreData.Instance.nickName==string.Empty)
				{
					Debug.Log("昵称为空调用服务器根据设备id查询昵称");
					CommonFunction.getUserNickName();
				}
				if(PlayerStoreData.Instance.nickName!=string.Empty)
				{
					globalPlayer.currentGameMode=GameMode.EndlessChallenge;
					Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
					StartClick(null);
				}
				else{					
					ShowPlayerName();
				}
			}else{
				CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("NoNetTiShi"),true,false,true);
			}							
		}	
	}

	/// <summary>
	/// Same flow as GoEndLess, but only once EndlessHasUnlock is true. Before that, it opens the
	/// endless limit panel instead.
	/// </summary>
	public void GoEndLessClone()
	{
		
		if(PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID-1].isLocked)
			return;
		if (PlayerStoreData.Instance.EndlessHasUnlock) {		
			Debug.Log("UNITY_ANDROID~~~~~");
			if (!PlayerStoreData.Instance.loadSceneFirstFlag) {
				GameData.isEndLessDownloadScene = true;
				GameData.currentDownLoadSceneCount = CsConst.downLoadSceneFirst.Length;
				testLoadScence ();
				return;
			} else {
				CommonFunction.gamePointHandle (GamePointState.ENDLESS_MODUL_COUNT);
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					if (PlayerStoreData.Instance.nickName == string.Empty) {
						Debug.Log ("昵称为空调用服务器根据设备id查询昵称");
						CommonFunction.getUserNickName ();
					}
					if (PlayerStoreData.Instance.nickName != string.Empty) {
						globalPlayer.currentGameMode = GameMode.EndlessChallenge;
						Object.DontDestroyOnLoad (GlobalPlayerInfo.instance.gameObject);
						StartClick (null);
					} else {
						ShowPlayerName ();
					}
				} else {
					CommonFunction.pushMessage (StaticGameScripts.GetSceneScript ("MainMenu").GetScript ("NoNetTiShi"), true, false, true);
				}
			}
		}
		else{
			InstantiateFunctionPanel ("EndlessLimitPanel");
		}
	}
	
	/* 在无尽奖励界面领取完奖励按钮之后进入无尽模式 
	 * 
	*/
	void sureToEndLess(GameObject obj)
	{
		// Enters endless mode like the success path of GoEndLess, but skips the lock, download,
		// network and nickname checks.
		globalPlayer.currentGameMode=GameMode.EndlessChallenge;
		Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
		StartClick(null);
	}
	

	/// <summary>
	/// Turns on the panel and animation of an existing object named "Loading", as
	/// InstansLoadingPreFab does for a newly opened one.
	/// </summary>
	public void ShowLoadingState(){
		GameObject go=GameObject.Find("Loading");
		go.GetComponent<UIPanel>().enabled=true;
		go.GetComponent<LoadingAnimation>().enabled=true;
	}
	
	private void selectLevelGoBack(){
		// Saves player data before the scene change.
		PlayerStoreData.Instance.SaveData();
		Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
		InstansLoadingPreFab();	
		GlobalPlayerInfo.instance.lastLevelName="SelectHero";
		Application.LoadLevelAsync("SelectHero");
	}
	
	/// <summary>
	/// A registered mono module wins. It is shown, its view is returned, and it is not renamed or
	/// reparented. Otherwise the panel is spawned from GamePool, activated, named after panelName,
	/// parented under the UI camera and scaled to 1. If the pool returns nothing, it logs an error
	/// and returns null.
	/// </summary>
	GameObject InstantiateFunctionPanel(string panelName){
		Debug.Log("panelName :"+panelName);
		SetActiveRotate(false);
		MonoModuleInterface mono = ModuleManager.instance.getMonoModule(panelName);
		if(mono!=null){
			Debug.Log("mono create : " + panelName);
			mono.show();
			return mono.view.gameObject;
		}
		Debug.Log("panel create : " + panelName);
		GameObject go=GamePool.spawn(panelName);
		if(go == null){
			Debug.LogError("InstantiateFunctionPanel is null, panelName:"+panelName);
			return null;
		}
		go.SetActive(true);
		// The fixed name lets later GameObject.Find calls locate the panel, as
		// ResourcesTokenPreFab and InstansWarnBoard do to replace an existing copy.
		go.name = panelName;
		// Setting transform.parent keeps the world transform, so the local scale is reset to 1
		// right after.
		go.transform.parent=CommonFunction.getUICamera().transform;
		go.transform.localScale=new Vector3(1,1,1);
		return go;
	}
	
	
	private void SelectHeroGoBack(){
		Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
		InstansLoadingPreFab();	
		Application.LoadLevelAsync("MainMenu");
	}
	
	/// <summary>
	/// Only an object whose name contains "EventHandle" clears out the other heroes when it is
	/// destroyed.
	/// </summary>
	void OnDestroy() {
		Debug.Log("OnDestroy EventHandleFunction:"+this.gameObject.name);
		if(this.gameObject.name.IndexOf("EventHandle")>=0) destoryOtherHero();
	}
	
	/// <summary>
	/// Maps hero numbers 1 to 4 to a name substring and despawns every Player-tagged object whose
	/// name lacks it. For any other number the substring stays empty, and every string contains the
	/// empty string, so nothing is despawned.
	/// </summary>
	private void destoryOtherHero(){
		string roleName=string.Empty;
		switch(PlayerStoreData.Instance.selectedCharID){
		case 1:roleName="Cohen";break;
		case 2:roleName="Roy";break;
		case 3:roleName="Bernard";break;
		case 4: roleName= "Ruby" ; break;
		}
		GameObject[] players=FindTag.instance.finds("Player");
		for(int i=0;i<players.Length;i++){
			string name=players[i].name;
			if(!name.Contains(roleName)){
				GamePool.despawn(players[i]);
			}
		}
	}
	
	/// <summary>
	/// Uses the same mapping as destoryOtherHero and returns the first Player whose name contains
	/// the substring. With an empty substring that is simply the first Player. It returns null when
	/// none match.
	/// </summary>
	private GameObject findSelectPlayer(){
		string roleName=string.Empty;
		switch(PlayerStoreData.Instance.selectedCharID){
			case 1:roleName="Cohen";break;
			case 2:roleName="Roy";break;
			case 3:roleName="Bernard";break;
			case 4: roleName= "Ruby" ; break;
		}
		GameObject[] players=FindTag.instance.finds("Player");
		for(int i=0;i<players.Length;i++){
			string name=players[i].name;
			if(name.Contains(roleName)){
				return players[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Keeps only the selected hero and stores the current scene as nextLevelName. The category
	/// stays Innate only when the guide is active and Innate was already set. Example: guide on
	/// with Innate keeps Innate; guide off always becomes Weapon.
	/// </summary>
	private void ShopNewClick(){
		GameData.showGift = true;

		destoryOtherHero();
		CommonFunction.gamePointHandle(GamePointState.ENTER_SHOP_COUNT);
		if(!GameData.isGuid){
			GlobalPlayerInfo.instance.lastLevelName="SelectHero";
		}
		GlobalPlayerInfo.instance.nextLevelName=SceneTools.loadedLevelName;
		InstansLoadingPreFab();	
		if(GameData.categoryGlobal!=ShopCategory.Innate||!GameData.isGuid)
			GameData.categoryGlobal=ShopCategory.Weapon;
		SceneTools.LoadLevelAsync("ShopNew");			
	}

	public void OneJiaoPanelClick()
	{
		InstantiateFunctionPanel("OneJiaoGiftPack");
	}

	/// <summary>
	/// Also opened by CloseHeroGiftPanelClick after the newbie gift panel is closed.
	/// </summary>
	public void ChongZhiFanLiPanel()
	{
		InstantiateFunctionPanel("ChongZhiFanLiView");
	}
	
	
	/// <summary>
	/// Like RankingList, the query here is sent again by ShowRankPanel while online.
	/// </summary>
	private void RankClick(){
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			RankListManager.instance.QureyRankToServer();
			ShowRankingList();
		}else{
			CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"),true,false,true);
		}
	}
	
	public void ShowRankingList()
	{
		ShowRankPanel();
	}
	
	/// <summary>
	/// Keeps the main player object alive across the load, not GlobalPlayerInfo, and loads the
	/// "Shop" scene rather than "ShopNew".
	/// </summary>
	private void selectLevelShopClick()
	{
		GlobalPlayerInfo.instance.lastLevelName="SelectLevel";
		GlobalPlayerInfo.instance.nextLevelName=Application.loadedLevelName;
		
		GameObject player=CommonFunction.getMainPlayer(false);
		InstansLoadingPreFab();	
		Object.DontDestroyOnLoad(player);
		Resources.UnloadUnusedAssets();
		Application.LoadLevelAsync("Shop");		
	}
	
	private void UnLockClick(){
		// Acts only with exactly one active touch. Without touches, touchCount is 0, so mouse
		// input does nothing here.
		if(Input.touchCount!=1){
			return;
		}
		
		// Records the unlock statistic with the localized unlock text and the hero nickname, then
		// asks WarnPanel to handle the paid unlock for the selected hero.
		CommonFunction.gamePointHandle(GamePointState.UNLOCK_HERO,StaticGameScripts.GetSceneScript("SelectLevel").GetScript("Unlock")+PlayerStoreData.Instance.heroNickName);		
		GameObject.Find("WarnPanel").GetComponent<WarnPanleCenter>().GetHeroModelByPay(PlayerStoreData.Instance.selectedCharID);		
	}
	
	
	/// <summary>
	/// A locked selected hero stops everything except setting showGift. After showing Loading, the
	/// current mode picks the target: single mission goes to SelectLevel, endless goes to the
	/// Loading scene with the endless level and map ids, and LAN or internet games load Lobby
	/// synchronously.
	/// </summary>
	private void StartClick(GameObject btn)
	{
		GameData.showGift = true;
	
		if(PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID-1].isLocked){
			return;
		}
		InstansLoadingPreFab();		
		GlobalPlayerInfo.instance.lastLevelName="SelectHero";		
		GameData.CurrentSenceMapID = 201;
		if(GlobalPlayerInfo.instance.currentGameMode==GameMode.SingleMission){
			GlobalPlayerInfo.instance.nextLevelName=Application.loadedLevelName;
			Application.LoadLevelAsync("SelectLevel");
		}else if(GlobalPlayerInfo.instance.currentGameMode==GameMode.EndlessChallenge){
			GlobalPlayerInfo.instance.nextLevelName=CsConst.EndlessModeLevel;
			GlobalPlayerInfo.instance.currentMapID=CsConst.EndlessModeMapiD;
			GameData.isEndLessBack = true;//标记当前处于在商店中返回战场的逻辑中

			// Grants the 20-diamond endless bonus at most once for each date that CheckCommonDate
			// accepts. The new timestamp from network time is stored before the diamonds are
			// added.
			if(!CommonFunction.CheckCommonDate(PlayerStoreData.Instance.dailyChargeLastTime))
			{
				PlayerStoreData.Instance.dailyChargeLastTime = NetTime.NTPTimeClient.GetInternetTime().ToString();
				PlayerStoreData.Instance.setDiamond(20, PlayerStoreData.ConsumptionType.Endless, "无尽模式钻石");
			}
			Application.LoadLevelAsync("Loading");
		}else if(GlobalPlayerInfo.instance.currentGameMode==GameMode.LANGame||GlobalPlayerInfo.instance.currentGameMode==GameMode.InterGame){
			SceneTools.LoadLevel("Lobby");			
		}

		// Callers in code pass null, so the sound plays only for a real button that has an
		// AudioPlayer.
		if(btn!=null){
			AudioPlayer audio=btn.GetComponent<AudioPlayer>();
			if(audio!=null){
				audio.play();
			}
		}
	}

	/// <summary>
	/// Opens the conversion screen with false; BuyMoneyClick uses true.
	/// </summary>
	public void BuyDFIClick()
	{
		SetActiveRotate (false);
		BattleConversionModule.instance.OnNofityConversion (false);

	}

	public void BuyMoneyClick()
	{
		//调用兑换界面
		SetActiveRotate (false);
		BattleConversionModule.instance.OnNofityConversion (true);
	}
	
	
	/// <summary>
	/// Despawns any existing ConversionPanel first, so repeated clicks leave a single copy.
	/// </summary>
	private void ResourcesTokenPreFab(bool isGold)
	{
		GameObject tokenPre=GameObject.Find("ConversionPanel");
		if(tokenPre!=null){
			GamePool.despawn(tokenPre);
		}
		InstantiateFunctionPanel("ConversionPanel");
	}
	
	/// <summary>
	/// Moves WarnPanel to y 1500, asks it to handle the paid unlock, then disables its collider and
	/// panel so it no longer takes input or draws.
	/// </summary>
	private void SureBtnClick(GameObject obj){
		if(Input.touchCount!=1){
			return;
		}
		GameObject warnPanel=GameObject.Find("WarnPanel");
		warnPanel.transform.localPosition=new Vector3(0,1500,-400);
		warnPanel.GetComponent<WarnPanleCenter>().GetHeroModelByPay(PlayerStoreData.Instance.selectedCharID);
		warnPanel.GetComponent<BoxCollider>().enabled=false;
		warnPanel.GetComponent<UIPanel>().enabled=false;
	}
	private void unLockHeroClick(){
		if(Input.touchCount!=1){
			return;
		}
		GameObject warnPanel=GameObject.Find("WarnPanel");
		warnPanel.GetComponent<WarnPanleCenter>().GetHeroModelByPay(PlayerStoreData.Instance.selectedCharID);
	}
	/// <summary>
	/// Hides WarnPanel the same way as SureBtnClick and turns hero rotation back on.
	/// </summary>
	private void CloseBtnClick(){
		if(Input.touchCount!=1){
			return;
		}
		GameObject warnPanel=GameObject.Find("WarnPanel");
		warnPanel.GetComponent<BoxCollider>().enabled=false;
		warnPanel.GetComponent<UIPanel>().enabled=false;
		SetActiveRotate (true);
	}
	/// <summary>
	/// BuyMoneyClick turns rotation off and then CloseBtnClick turns it on again. Because of
	/// CloseBtnClick's touch guard, WarnPanel stays visible unless exactly one touch is active.
	/// </summary>
	private void NoGoldToPay(){
		BuyMoneyClick();
		CloseBtnClick();
	}
	private void NoDFIToPay(){
		BuyDFIClick();
		CloseBtnClick();
	}
	
	/// <summary>
	/// Returns to the scene stored in lastLevelName by the wheel entry methods.
	/// </summary>
	private void WheelGoBack(){
		if(Input.touchCount!=1){
			return;
		}
		Resources.UnloadUnusedAssets();
		InstansLoadingPreFab();	
		Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
		Application.LoadLevelAsync(GlobalPlayerInfo.instance.lastLevelName);
	}
	private void WheelBuyDFIClick(){
		if(Input.touchCount!=1){
			return;
		}
		ResourcesTokenPreFab(false);
	}
	
	private void WheelBuyGoldClick(){
		if(Input.touchCount!=1){
			return;
		}
		ResourcesTokenPreFab(true);
	}
	private void NoLineWarnBoard(){
		GameObject.Find("tishi").GetComponent<TishiPanelCenter>().ClickSure();
	}
	/// <summary>
	/// Replaces any existing TishiPanel, so only one warning board is open.
	/// </summary>
	private void InstansWarnBoard(){
		GameObject tishi=GameObject.Find("TishiPanel");
		if(tishi!=null){
			GamePool.despawn(tishi);
		}	
		InstantiateFunctionPanel("TishiPanel");
	}
	
	/// <summary>
	/// The panel comes from InstantiateFunctionPanel, which also turns off hero rotation during the
	/// load.
	/// </summary>
	void InstansLoadingPreFab(){
		GameObject prefab =InstantiateFunctionPanel("Loading");
		prefab.GetComponent<UIPanel>().enabled=true;
		prefab.GetComponent<LoadingAnimation>().enabled=true;
		prefab.transform.localScale=new Vector3(1,1,1);
	}
	
	/// <summary>
	/// Works only when the main camera has a RotateHero. Enabling also registers its events and
	/// disabling removes them. With no camera or component, for example outside the hero scene, it
	/// does nothing.
	/// </summary>
	public void SetActiveRotate(bool isEnable=false){
		if(Camera.main == null || Camera.main.transform.GetComponent<RotateHero>() == null)
			return ;
		RotateHero rotateHero = Camera.main.transform.GetComponent<RotateHero>();
		if(rotateHero != null)
		{
			Debug.Log("SetActiveRotate:"+isEnable);
			rotateHero.enabled = isEnable;
			if(isEnable)
				rotateHero.addEvent();
			else
				rotateHero.removeEvent();
		}
	}
	
	bool CheckTimeForReward ()
	{
		//返 true 可以奖励：和发放登录奖励的检查是同一条规则
		return PlayerStoreData.Instance.checkGetGift();
	}
	
	private void NotEnoughSureClick(GameObject btn){
	}		
	/// <summary>
	/// Unpauses the battle only when a BattleSceneManager exists, turns rotation back on, and
	/// despawns the button's grandparent panel.
	/// </summary>
	private void NotEnoughCloseClick(GameObject btn){
		if(SceneManager != null)
			SceneManager.PauseGame(false,0);
		SetActiveRotate(true);
		GamePool.despawn(btn.transform.parent.parent.gameObject);
	}
	
	/**
	 * 
	 * FUNCTION 隐藏第一个窗体
	*/
	private void HideFirstWindow(){
		// Does nothing when no WarnPanel exists.
		GameObject firstWindow=GameObject.Find("WarnPanel");
		if(firstWindow!=null){
			firstWindow.GetComponent<UIPanel>().enabled=false;
			firstWindow.GetComponent<BoxCollider>().enabled=false;
		}
	}
	
	/// <summary>
	/// Differs from selectLevelGoBack only by case. This one needs a single touch and does not save
	/// data or set lastLevelName.
	/// </summary>
	void SelectLevelGoBack(){
		if(Input.touchCount!=1){
			return;
		}
		Object.DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
		InstansLoadingPreFab();
		Application.LoadLevelAsync("SelectHero");
	}

	void EgameMoreGame()
	{
		Debug.Log ("EgameMoreGame");
		AboutClickFunctionEvent ("more");
	}

	void EgameAbout()
	{
		Debug.Log ("EgameAbout");
		AboutClickFunctionEvent ("about");
	}

	/// <summary>
	/// Accepts "about", "btnHelp" and "more". Any other kind does nothing. The help text uses NGUI
	/// color tags, where a six-hex-digit bracket starts a color and "[-]" ends it.
	/// </summary>
	public void AboutClickFunctionEvent(string kind)
	{
		string content = string.Empty;
	 
		if(kind == "about")
		{
			content +="       本游戏的版权归示例互动娱乐公司所有，";

			content += "游戏中的文字、图片等内容均为游戏版权所有者的";

			content += "个人态度或立场，示例平台公司对此不承担任何法律责任。\n\n";

			content += "游戏名称：盟军敢死队3D\n";

			content += "游戏类型：动作射击\n";

			content += "游戏版本：V1.8.8\n";

			content += "公司名称：示例互动娱乐公司\n";

			content += "客服电话：010-00000000\n";

			content += "客服邮箱：kefu@studio.example";

			ShowAboutUsPanel("AbutouUS","关于我们",content,"免责声明");

		}
		else if(kind == "btnHelp")
		{
			content +="[e5ec32]操作方式：[-]\n";

			content += "左边的摇杆负责角色移动\n";

			content += "右边的摇杆负责角色射击\n\n\n";

			content += "[e5ec32]射击方式调整：[-]\n";

			content += "战斗前勾上<自动瞄准>按钮可以实现自动射击，相反勾掉变成非自动射击需要用户自主选择攻击对象。\n\n";

			content += "[e5ec32]无尽模式：[-]\n";

			content += "想体验一直击杀僵尸的快感么，进入无尽模式没有错，这里有数不尽的僵尸，还可以在排行榜上显示你的大名。\n\n";

			ShowAboutUsPanel ("Help", "帮助", content,string.Empty);
			
		}
		else if(kind == "more")
		{
			// Opens an external page in the system browser.
			Application.OpenURL (@"http://wapgame.example");
		}
	}

	/// <summary>
	/// Fills the panel's labels by their names; labels with other names are left as they are. A z
	/// of -390 moves the panel forward. Rotation is turned off again through the global handler.
	/// </summary>
	void ShowAboutUsPanel(string str,string title,string content,string contentTitle)
	{
		GameObject go=InstantiateFunctionPanel("AboutUsPanel");
		
		UILabel[] labels=go.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			if(label.name.Equals("AboutUsStr_Title")){
				label.text=title;
			}else if(label.name.Equals("Contents")){
				label.text=content;
			}else if(label.name.Equals("ContentsTitle")){
				label.text=contentTitle;
			}
		}
		
		go.transform.localPosition=new Vector3(0,0,-390);
		go.transform.localScale=new Vector3(1,1,1);

		if(GameData.eventHandleFunction != null)
		{
			Debug.Log ("SetActiveRotate false");
			GameData.eventHandleFunction.SetActiveRotate(false);
		}
	}

	
	public void BuyLolitaGiftPanel()
	{
		Debug.Log("调用购买萝莉萝莉支付接口~");

		// With at least 24800 gold, the gift is granted at once. Otherwise, the pending purchase
		// type is recorded and the money purchase flow opens. giveLolitaGift deducts the same
		// amount.
		if(PlayerStoreData.Instance.Gold >=24800)
		{
			giveLolitaGift();
		}
		else
		{
			GameData.buyTypeGlobal = BuyType.LolitaGift;
			CommonFunction.buyMoney(true,StaticGameScripts.GetSceneScript("GiftName").GetScript("LolitaGift") ,StaticGameScripts.GetSceneScript("GiftName").GetScript("LolitaGiftDes"),true);
		}
	}

	/// <summary>
	/// Deducts 24800 gold, unlocks charData[1] (hero 2), adds gun 41 and five of item 2007, then
	/// selects hero 2 holding gun 41. The current model is despawned only after a scene change has
	/// set lastLevelName. The buy panel is found by its button and closed.
	/// </summary>
	public void giveLolitaGift()
	{
		Debug.Log("购买成功萝莉礼包后回调~");
		PlayerStoreData.Instance.setGold(-24800,PlayerStoreData.ConsumptionType.BuyGiftPackage,"萝莉礼包");
			CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"),true);
			//解锁萝莉
			
		Counter.OnUnlockChar(2);
		PlayerStoreData.Instance.charData[1].isLocked = false;
		PlayerStoreData.Instance.SaveData();
		
		//添加x2m_super
		PlayerStoreData.Instance.BuyGun(41);
		PlayerStoreData.Instance.BuyItem(2007,5);
		//切换到萝莉
		PlayerStoreData.Instance.selectedCharID=2;
		PlayerStoreData.Instance.SelectedChar.outfit.currentGunID=41;

		GameObject mainPlayer=CommonFunction.getMainPlayer(true);

		if(mainPlayer!=null&&GlobalPlayerInfo.instance.lastLevelName!=string.Empty)
		{
			GamePool.despawn(mainPlayer);
		}

		GamePool.despawn(GameObject.Find("btn_BuyLolita").transform.parent.parent.gameObject);
		PlayerStoreData.Instance.SaveData();
	}

	/// <summary>
	/// A value of -1 means no unlock is pending. The hero number is 1-based. Costs of 5000 or more
	/// are paid in gold and smaller ones in diamonds. Example: 8000 gold versus 300 diamonds. With
	/// too little currency it returns and leaves the pending id set.
	/// </summary>
	public void buyHeroCallBack()
	{
		if(GameData.currentUnlockHeroId == -1)
			return;
		int heroId=GameData.currentUnlockHeroId;
		int needMoney=PlayerStoreData.Instance.charData[heroId-1].unlockMoney;
		if(needMoney>=5000)
		{
			if(needMoney>PlayerStoreData.Instance.Gold){
				return;
			}
			CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,needMoney + "#解锁" + PlayerStoreData.Instance.charData[heroId-1].charName + "#金币"); 
			//花钱 金币数量 PlayerStoreData.Instance.charData[heroId-1].charName
			PlayerStoreData.Instance.setGold(-needMoney,PlayerStoreData.ConsumptionType.UnlockPlayer,"解锁"+PlayerStoreData.Instance.charData[heroId-1].charName);
		}
		else 
		{
			if(needMoney>PlayerStoreData.Instance.Diamond){
				return;
			}
			CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,needMoney + "#解锁" + PlayerStoreData.Instance.charData[heroId-1].charName + "#钻石"); 
			//花钱 钻石数量 PlayerStoreData.Instance.charData[heroId-1].charName
			PlayerStoreData.Instance.setDiamond(-needMoney,PlayerStoreData.ConsumptionType.UnlockPlayer,"解锁"+PlayerStoreData.Instance.charData[heroId-1].charName);
		}
		Counter.OnUnlockChar(heroId);
		PlayerStoreData.Instance.charData[heroId-1].isLocked=false;

		Debug.Log("已经解锁后的 heroid"+heroId);
		//桔梗相关
		if (heroId == 4 && !PlayerStoreData.Instance.HasGun(82)) 
		{
			PlayerStoreData.Instance.BuyGun(82);
		}

		PlayerStoreData.Instance.SaveData();
		
		//解锁成功以后界面刷新为已经解锁界面
		
		SelectHeroModule.instance.HeroBtnOnClick(heroId);
		SelectHeroModule.instance.ShowGoldDFILevel();
		CommonFunction.GoWorkRotateHero();
		// Clearing the pending id means a repeated callback does not charge again.
		GameData.currentUnlockHeroId = -1;
	}

	#region 按键触发方法
	
	#region 好友界面
	/// <summary>
	/// Opens the panel and then despawns this object's grandparent. These helpers expect this
	/// component to sit two levels below a pooled panel root.
	/// </summary>
	void ShowAchievementPanel()
	{
		InstantiateFunctionPanel("AchievementPanel");
		GamePool.despawn(this.gameObject.transform.parent.parent.gameObject);
	}
	/// <summary>
	/// While online it starts the server query before opening the ranking view. Offline it only
	/// shows the localized message.
	/// </summary>
	void ShowRankPanel()
	{
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			Debug.Log("联网+玩家昵称："+PlayerStoreData.Instance.nickName);
		
			Debug.Log("开始查询服务器排行榜！！");
			RankListManager.instance.QureyRankToServer();
			InstantiateFunctionPanel("RankingListView");
		}else{
			//没联网  给出提示或者是弹出排行榜
			CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"),true,false,true);
			Debug.Log("没联网");
		}
	}
	void ShowDailyTaskPanel()
	{
		InstantiateFunctionPanel("DailyTaskPanel");
		GamePool.despawn (this.gameObject.transform.parent.parent.gameObject);
	}
	void ShowGiftTaskPanel()
	{
		InstantiateFunctionPanel("GiftTaskView");
		GamePool.despawn (this.gameObject.transform.parent.parent.gameObject);
	}

	void ShowPointsTaskPanel()
	{
		InstantiateFunctionPanel("PointsForGiftPanel");
		GamePool.despawn (this.gameObject.transform.parent.parent.gameObject);
	}
	#endregion
	/// <summary>
	/// Clears isGiftTask, which giftTaskClick sets. Hero and gun pairs are tested in this order:
	/// charData[1] with gun 41, charData[2] with 31, charData[3] with 52. The first hero that is
	/// locked or missing its gun opens its gift view and returns. When all pass, GiftTaskView
	/// opens.
	/// </summary>
	public void checkAlertHeroGiftPanel(bool isFirstEnter=false)
	{
		//点击签到按钮检查弹出新的英雄的礼包
		PlayerStoreData.Instance.isGiftTask=false;
		bool heroLocked = true;
		bool gunMissing = true;
		List<CharacterArmData> outfitList = PlayerStoreData.Instance.gunPack;
		//萝莉礼包
		if(!PlayerStoreData.Instance.charData[1].isLocked )
		{
			heroLocked = false;
		}
		for(int i=0; i<outfitList.Count; i++)
		{
			if(outfitList[i].id == 41)
			{
				gunMissing = false;
			}
		}
				if(heroLocked || gunMissing)
				{
			Debug.Log("~~~~~~~~~~~~~~~~~萝莉礼包");
					InstantiateFunctionPanel("LolitaGiftView");
					CommonFunction.ShowRenderTextureRole(null,null,2,41,true);
					return;
				}
				//可洁的礼包
				heroLocked = true;
				gunMissing = true;
		if(!PlayerStoreData.Instance.charData[2].isLocked)
		{
			heroLocked = false;
		}
		for(int i=0; i<outfitList.Count; i++)
		{
			if(outfitList[i].id == 31)
			{
				gunMissing = false;
			}
		}
		if(heroLocked || gunMissing)
		{
			InstantiateFunctionPanel("SlayerGiftView");
			CommonFunction.ShowRenderTextureRole(null,null,3,31,true);
			return;
		}
		//文妮礼包
		heroLocked = true;
		gunMissing = true;
		if(!PlayerStoreData.Instance.charData[3].isLocked)
		{
			heroLocked = false;
		}
		for(int i=0; i<outfitList.Count; i++)
		{
			if(outfitList[i].id == 52)
			{
				gunMissing = false;
			}
		}
		if(heroLocked || gunMissing)
		{
			InstantiateFunctionPanel("WenNiGiftView");
			CommonFunction.ShowRenderTextureRole(null,null,4,52,true);
			return;
		}
		InstantiateFunctionPanel("GiftTaskView");
	}
	#endregion
}
