/*
 * Shows a scrollable list of diamond and gold packs, starts a purchase through the payment channel
 * chosen by GlobalPlayerInfo.payChannelOnlyPay, and credits the player when that channel reports
 * success. init subscribes this module to the static success, failure and cancel events of the
 * active channel's agent, and OnDestroy removes them using the same channel test. A click runs
 * buyClick, buyMoney and rechargeCall, which either opens RechargeAlertModule or calls
 * OnAttemptBuyDiamond. That method arms GameData.payFlag and hands a pay ID and description to an
 * agent found by object name. Most success handlers end the pending state and credit once through
 * DepositDiamond and payHuobi.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
/// <summary>
/// Code outside reaches it mostly through the static instance property. The panel content is
/// rebuilt on every show, while channel subscriptions are made once per object lifetime and removed
/// in OnDestroy.
/// </summary>
public class BattleConversionModule : MonoModuleInterface
{
    private Events _event;
    /// <summary>
    /// Typed view created by initWindow in init. It holds the close button, the grid that item
    /// clones are parented to, and the scroll view that is reset after each rebuild.
    /// </summary>
    private BattleConversionMonoView _root;
    private UILabel GoldPanel;
    private UILabel DiamondPanel;

    /// <summary>
    /// Entry i describes the clone at shopTaskItemListClon[i]. buyClick depends on both lists being
    /// filled in the same loop, so that one index finds both the data and its GameObject.
    /// </summary>
    private List<ConversionItemInfo> ALLConversionItem = new List<ConversionItemInfo>();
    /// <summary>
    /// Pack index of the purchase in progress. OnAttemptBuyDiamond writes it, and it is read later
    /// by the channel helpers that build the shown text and by the success handler that credits by
    /// index rather than by item code.
    /// </summary>
    private int commodityIndex;
    /// <summary>
    /// Description shared between getDesc and the two helpers that call it. The other helpers build
    /// a local of the same name instead of using this field.
    /// </summary>
    private string itemDesc = string.Empty;
    /// <summary>
    /// Read by InitConversionPanel to choose the initial scroll offset, so it has to be set before
    /// show runs, as OnNofityConversion does.
    /// </summary>
    private bool isMoney;
    private List<GameObject> shopTaskItemListClon;
    /// <summary>
    /// Makes checkInitPayMethod subscribe at most once per object, since init can be reached from
    /// both the instance getter and Start.
    /// </summary>
    private bool _initPayMethod = false;

    /// <summary>
    /// 当前兑换的ID
    /// </summary>
    private int selectedConversionID = 0;

    /// <summary>
    /// True from the moment OnAttemptBuyDiamond hands off a payment until a success, failure or
    /// cancel handler runs OnTransactionComplete.
    /// </summary>
    public bool isZhiFu;

    /// <summary>
    /// Cleared in OnDestroy, so the next read of instance fetches and initializes a new module
    /// instead of returning a destroyed one.
    /// </summary>
    private static BattleConversionModule _instance = null;
    public static BattleConversionModule instance
    {
        get
        {
            // The first read asks ModuleManager for the module registered under the view name and
            // runs init on it. Later reads return the cached object.
            if (_instance == null)
            {
                _instance = ModuleManager.getModule("BattleConversionMonoView", true) as BattleConversionModule;
                _instance.init();
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Start runs init as well as the instance getter, so init's side effects must tolerate a
        // second call; checkInitPayMethod does so through _initPayMethod.
        init();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The agent events are static and keep a reference to this destroyed object unless its
        // handlers are removed. Removal tests the channel again, so the channel value must still
        // be the one used when subscribing.
        removePayInitMethod();
        _instance = null;
    }

    /// <summary>
    /// 初期化下面板
    /// </summary>
    /// <returns></returns>
    protected override bool init()
    {
        if (!base.init())
        {
            return false;
        }
        // The view must exist before _root is cast and before the close button's event is added,
        // so these steps keep this order.
        initWindow("BattleConversionMonoView");
        _root = view as BattleConversionMonoView;
        // Draws the panel one layer above MonoUIInterface.MiddleLayer.
        _root.layer = MonoUIInterface.MiddleLayer + 1;
        checkInitPayMethod();
        _root.addEvent(_root.Btn_CloseSelf, Events.MOUSE_CLICK, closeClick);
        return true;
    }

    /// <summary>
    /// 初始化支付方式
    /// </summary>
    public void checkInitPayMethod()
    {
        if (_initPayMethod)
        {
            return;
        }
        _initPayMethod = true;
        Debug.Log("MoneyPurchasePanel checkInitPayMethod payChannelOnlyPay:" + GlobalPlayerInfo.instance.payChannelOnlyPay);
        // Only the branch matching the configured channel subscribes. Channels without a branch
        // here, such as IAppPay, StoreKit and None, get no handlers. The matching branch in
        // removePayInitMethod must list the same three handlers.
        if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.NbPay)
        {
            NbSdkPayAgent.OnNbPaySuccess += NbSdkPayAgent_OnNbPaySuccess;
            NbSdkPayAgent.OnNbPayFaild += NbSdkPayAgent_OnNbPayFaild;
            NbSdkPayAgent.OnNbPayCancel += NbSdkPayAgent_OnNbPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.YinBeiKe)
        {
            YinBeiKePayAgent.OnYinBeiKeSuccess += YinBeiKePayAgent_OnYinBeiKePaySuccess;
            YinBeiKePayAgent.OnYinBeiKeFaild += YinBeiKePayAgent_OnYinBeiKePayFaild;
            YinBeiKePayAgent.OnYinBeiKeCancel += YinBeiKePayAgent_OnYinBeiKePayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.YiXun)
        {
            YiXunPayAgent.OnYiXunSuccess += YiXunPayAgent_OnYiXunPaySuccess;
            YiXunPayAgent.OnYiXunFaild += YiXunPayAgent_OnYiXunPayFaild;
            YiXunPayAgent.OnYiXunCancel += YiXunPayAgent_OnYiXunPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.WeiPai)
        {
            WeiPaiPayAgent.OnWeiPaiSuccess += WeiPaiPayAgent_OnWeiPaiPaySuccess;
            WeiPaiPayAgent.OnWeiPaiFaild += WeiPaiPayAgent_OnWeiPaiPayFaild;
            WeiPaiPayAgent.OnWeiPaiCancel += WeiPaiPayAgent_OnWeiPaiPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.LeDong)
        {
            LeDongPayAgent.OnLeDongSuccess += LeDongPayAgent_OnLeDongPaySuccess;
            LeDongPayAgent.OnLeDongFaild += LeDongPayAgent_OnLeDongPayFaild;
            LeDongPayAgent.OnLeDongCancel += LeDongPayAgent_OnLeDongPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.GooglePlay)
        {
            GooglePayAgent.OnGooglePaySuccess += GooglePayAgent_OnGooglePaySuccess;
            GooglePayAgent.OnGooglePayFaild += GooglePayAgent_OnGooglePayFaild;
            GooglePayAgent.OnGooglePayCancel += GooglePayAgent_OnGooglePayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Payment)
        {
            PaymentPayAgent.OnPaymentSuccess += PaymentPayAgent_OnPaymentPaySuccess;
            PaymentPayAgent.OnPaymentFaild += PaymentPayAgent_OnPaymentPayFaild;
            PaymentPayAgent.OnPaymentCancel += PaymentPayAgent_OnPaymentPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.XiaoMiPay)
        {
            XiaoMiPayAgent.OnXMPaySuccess += XiaoMiPayAgent_OnXMPaySuccess;
            XiaoMiPayAgent.OnXMPayFaild += XiaoMiPayAgent_OnXMPayFaild;
            XiaoMiPayAgent.OnXMPayCancel += XiaoMiPayAgent_OnXMPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.UnicomPay)
        {
            UnicomPayAgent.OnUnicomCancel += UnicomPayAgent_OnUnicomCancel;
            UnicomPayAgent.OnUnicomFaild += UnicomPayAgent_OnUnicomFaild;
            UnicomPayAgent.OnUnicomSuccess += UnicomPayAgent_OnUnicomSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Unicom3Pay)
        {
            Unicom3PayAgent.OnUnicomCancel += Unicom3PayAgent_OnUnicomCancel;
            Unicom3PayAgent.OnUnicomFaild += Unicom3PayAgent_OnUnicomFaild;
            Unicom3PayAgent.OnUnicomSuccess += Unicom3PayAgent_OnUnicomSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.EgamePay)
        {
            Debug.Log("Init EgamePayAgent method!");
            EgamePayAgent.OnEgameCancel += EgamePayAgent_OnEgameCancel;
            EgamePayAgent.OnEgameFaild += EgamePayAgent_OnEgameFaild;
            EgamePayAgent.OnEgameSuccess += EgamePayAgent_OnEgameSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Egame3Pay)
        {
            Debug.Log("Init Egame3PayAgent method!");
            Egame3PayAgent.OnEgameCancel += Egame3PayAgent_OnEgameCancel;
            Egame3PayAgent.OnEgameFaild += Egame3PayAgent_OnEgameFaild;
            Egame3PayAgent.OnEgameSuccess += Egame3PayAgent_OnEgameSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileMMPay)
        {
            MobileMMPayAgent.OnMobileMMCancel += MobileMMPayAgent_OnMobileMMCancel;
            MobileMMPayAgent.OnMobileMMFaild += MobileMMPayAgent_OnMobileMMFaild;
            MobileMMPayAgent.OnMobileMMSuccess += MobileMMPayAgent_OnMobileMMSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileJDPay)
        {
            MobileJDPayAgent.OnMobileJDCancel += MobileJDPayAgent_OnMobileJDCancel;
            MobileJDPayAgent.OnMobileJDFaild += MobileJDPayAgent_OnMobileJDFaild;
            MobileJDPayAgent.OnMobileJDSuccess += MobileJDPayAgent_OnMobileJDSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.AndriodAppPay)
        {
            // This channel's success handler credits by commodityIndex through GainDiamondByPay
            // instead of by item code through DepositDiamond.
            MmSdkAgent.onMmFailure += MmSdkAgent_onMmFailure;
            MmSdkAgent.onMmSuccess += MmSdkAgent_onMmSuccess;
            MmSdkAgent.onMmPayCancel += MmSdkAgent_onMmPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.ThreehundredAndSixty)
        {
            ThreeSixZeroAgent.OnTSZPaySuccess += ThreeSixZeroAgent_OnTSZPaySuccess;
            ThreeSixZeroAgent.OnTSZPayFaild += ThreeSixZeroAgent_OnTSZPayFaild;
            ThreeSixZeroAgent.OnTSZPayCancel += ThreeSixZeroAgent_OnTSZPayCancel;
        }
    }

    /// <summary>
    /// Mirrors checkInitPayMethod: each branch removes exactly the handlers its counterpart added.
    /// Removing a delegate that is not attached leaves a C# event unchanged, so a call without a
    /// prior subscription does nothing.
    /// </summary>
    private void removePayInitMethod()
    {
        if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.NbPay)
        {
            NbSdkPayAgent.OnNbPaySuccess -= NbSdkPayAgent_OnNbPaySuccess;
            NbSdkPayAgent.OnNbPayFaild -= NbSdkPayAgent_OnNbPayFaild;
            NbSdkPayAgent.OnNbPayCancel -= NbSdkPayAgent_OnNbPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.YinBeiKe)
        {
            YinBeiKePayAgent.OnYinBeiKeSuccess -= YinBeiKePayAgent_OnYinBeiKePaySuccess;
            YinBeiKePayAgent.OnYinBeiKeFaild -= YinBeiKePayAgent_OnYinBeiKePayFaild;
            YinBeiKePayAgent.OnYinBeiKeCancel -= YinBeiKePayAgent_OnYinBeiKePayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.YiXun)
        {
            YiXunPayAgent.OnYiXunSuccess -= YiXunPayAgent_OnYiXunPaySuccess;
            YiXunPayAgent.OnYiXunFaild -= YiXunPayAgent_OnYiXunPayFaild;
            YiXunPayAgent.OnYiXunCancel -= YiXunPayAgent_OnYiXunPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.WeiPai)
        {
            WeiPaiPayAgent.OnWeiPaiSuccess -= WeiPaiPayAgent_OnWeiPaiPaySuccess;
            WeiPaiPayAgent.OnWeiPaiFaild -= WeiPaiPayAgent_OnWeiPaiPayFaild;
            WeiPaiPayAgent.OnWeiPaiCancel -= WeiPaiPayAgent_OnWeiPaiPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.LeDong)
        {
            LeDongPayAgent.OnLeDongSuccess -= LeDongPayAgent_OnLeDongPaySuccess;
            LeDongPayAgent.OnLeDongFaild -= LeDongPayAgent_OnLeDongPayFaild;
            LeDongPayAgent.OnLeDongCancel -= LeDongPayAgent_OnLeDongPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.GooglePlay)
        {
            GooglePayAgent.OnGooglePaySuccess -= GooglePayAgent_OnGooglePaySuccess;
            GooglePayAgent.OnGooglePayFaild -= GooglePayAgent_OnGooglePayFaild;
            GooglePayAgent.OnGooglePayCancel -= GooglePayAgent_OnGooglePayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Payment)
        {
            PaymentPayAgent.OnPaymentSuccess -= PaymentPayAgent_OnPaymentPaySuccess;
            PaymentPayAgent.OnPaymentFaild -= PaymentPayAgent_OnPaymentPayFaild;
            PaymentPayAgent.OnPaymentCancel -= PaymentPayAgent_OnPaymentPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.XiaoMiPay)
        {
            XiaoMiPayAgent.OnXMPaySuccess -= XiaoMiPayAgent_OnXMPaySuccess;
            XiaoMiPayAgent.OnXMPayFaild -= XiaoMiPayAgent_OnXMPayFaild;
            XiaoMiPayAgent.OnXMPayCancel -= XiaoMiPayAgent_OnXMPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.UnicomPay)
        {
            UnicomPayAgent.OnUnicomCancel -= UnicomPayAgent_OnUnicomCancel;
            UnicomPayAgent.OnUnicomFaild -= UnicomPayAgent_OnUnicomFaild;
            UnicomPayAgent.OnUnicomSuccess -= UnicomPayAgent_OnUnicomSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Unicom3Pay)
        {
            Unicom3PayAgent.OnUnicomCancel -= Unicom3PayAgent_OnUnicomCancel;
            Unicom3PayAgent.OnUnicomFaild -= Unicom3PayAgent_OnUnicomFaild;
            Unicom3PayAgent.OnUnicomSuccess -= Unicom3PayAgent_OnUnicomSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.EgamePay)
        {
            EgamePayAgent.OnEgameCancel -= EgamePayAgent_OnEgameCancel;
            EgamePayAgent.OnEgameFaild -= EgamePayAgent_OnEgameFaild;
            EgamePayAgent.OnEgameSuccess -= EgamePayAgent_OnEgameSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Egame3Pay)
        {
            Egame3PayAgent.OnEgameCancel -= Egame3PayAgent_OnEgameCancel;
            Egame3PayAgent.OnEgameFaild -= Egame3PayAgent_OnEgameFaild;
            Egame3PayAgent.OnEgameSuccess -= Egame3PayAgent_OnEgameSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileMMPay)
        {
            MobileMMPayAgent.OnMobileMMCancel -= MobileMMPayAgent_OnMobileMMCancel;
            MobileMMPayAgent.OnMobileMMFaild -= MobileMMPayAgent_OnMobileMMFaild;
            MobileMMPayAgent.OnMobileMMSuccess -= MobileMMPayAgent_OnMobileMMSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileJDPay)
        {
            MobileJDPayAgent.OnMobileJDCancel -= MobileJDPayAgent_OnMobileJDCancel;
            MobileJDPayAgent.OnMobileJDFaild -= MobileJDPayAgent_OnMobileJDFaild;
            MobileJDPayAgent.OnMobileJDSuccess -= MobileJDPayAgent_OnMobileJDSuccess;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.AndriodAppPay)
        {
            MmSdkAgent.onMmFailure -= MmSdkAgent_onMmFailure;
            MmSdkAgent.onMmSuccess -= MmSdkAgent_onMmSuccess;
            MmSdkAgent.onMmPayCancel -= MmSdkAgent_onMmPayCancel;
        }
        else if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.ThreehundredAndSixty)
        {
            ThreeSixZeroAgent.OnTSZPaySuccess -= ThreeSixZeroAgent_OnTSZPaySuccess;
            ThreeSixZeroAgent.OnTSZPayFaild -= ThreeSixZeroAgent_OnTSZPayFaild;
            ThreeSixZeroAgent.OnTSZPayCancel -= ThreeSixZeroAgent_OnTSZPayCancel;
        }
    }

    /// <summary>
    /// Lets outside code credit a purchase by item code. It goes through DepositDiamond, so it
    /// credits only while GameData.payFlag is still armed by OnAttemptBuyDiamond.
    /// </summary>
    public void giveIosPayItem(string itemCode)
    {
        DepositDiamond(itemCode);
    }

    private void closeClick(Events evt)
    {
        Debug.Log("closeClick");
        // Hides the panel and turns rotation back on through GameData.eventHandleFunction.
        hide();
        GameData.eventHandleFunction.SetActiveRotate(true);
    }

    public void OnNofityConversion(bool ismoney)
    {
        // Stored before show, because show rebuilds the panel and InitConversionPanel reads
        // isMoney for the scroll offset.
        isMoney = ismoney;
        show();
    }

    public override void show()
    {
        Debug.Log("Show BattleConversionMonoView");
        base.show();
        // The labels are looked up by name on every show. If no active object has that name,
        // GameObject.Find returns null and GetComponent throws.
        GoldPanel = GameObject.Find("goldNum").GetComponent<UILabel>();
        DiamondPanel = GameObject.Find("diamondNum").GetComponent<UILabel>();
        // Rebuilds every item each time the panel opens.
        InitConversionPanel();
        return;
    }

    /// <summary>
    ///设置导购界面 及初始化
    /// </summary>
    public void InitConversionPanel()
    {
        //兑换的item数量
        int maxCount = CsConst.CommodityDiamondNum.Length + CsConst.CommodityGoldNum.Length;
        //钻石的item数量
        int commodityDiamondMaxCount = CsConst.CommodityDiamondNum.Length;

        //商品的ID
        int con_ID = -1;
        //钻石在数组中的位置
        int dia_ID = -1;
        //金币在数组中的位置
        int gol_ID = -1;

        // Clones from the previous show are destroyed before new ones are spawned. Both lists are
        // then replaced, so their indices restart at zero.
        if (shopTaskItemListClon != null)
        {
            foreach (GameObject clon in shopTaskItemListClon)
            {
                GameObject.Destroy(clon);
            }
        }
        if (ALLConversionItem != null)
        {
            ALLConversionItem = new List<ConversionItemInfo>();
        }

        shopTaskItemListClon = new List<GameObject>();

        //设置道具label数量
        for (int i = 0; i < maxCount; i++)
        {
            // con_ID always equals i, because it starts at -1 and is incremented once per pass.
            // dia_ID and gol_ID count only within their own kind.
            con_ID++;
            GameObject child = GamePool.spawnLanguageItem("ConversionItem");
            child.transform.parent = _root.UIGridMoney.transform;
            // Items sit 225 units apart starting at -250: i = 0 gives x = -250, i = 1 gives -25,
            // and i = 2 gives 200.
            child.transform.localPosition = new Vector3(i * 225 - 250, 0, -50);
            child.transform.localScale = new Vector3(1f, 1f, 1f);

            BattleConversionItem childConver = child.GetComponent<BattleConversionItem>();
            ConversionItemInfo info = new ConversionItemInfo();
            //整合钻石数据
            if (i < commodityDiamondMaxCount)
            {
                // Diamond packs fill the first CommodityDiamondNum.Length slots. With 4 diamond
                // and 3 gold entries, slots 0–3 become diamond packs 0–3 and slots 4–6 become gold
                // packs 0–2.
                dia_ID++;
                info = CreateConversionItemInfo(con_ID, dia_ID, i, ConversionItemType.BUY_DIAMOND);
            }
            //整合金币数据
            else
            {
                gol_ID++;
                info = CreateConversionItemInfo(con_ID, gol_ID, i, ConversionItemType.BUY_GOLD);
            }

            // Added in the same pass as the clone below, so ALLConversionItem[i] and
            // shopTaskItemListClon[i] stay aligned.
            ALLConversionItem.Add(info);
            //数据->界面
            DataToItem(info, childConver);

            if (shopTaskItemListClon != null)
            {
                shopTaskItemListClon.Add(child);
            }
        }

        UIScrollView scrollView = _root.PayPanelScrollView.GetComponent<UIScrollView>();
        Vector3 moveV3 = Vector3.zero;
        // When isMoney is true the scroll view moves to x = -1125, otherwise to 0;
        // CommonFunction.ResetScrollView receives the offset.
        if (isMoney)
        {
            moveV3.x = -1125;
        }
        else
        {
            moveV3.x = 0;
        }
        CommonFunction.ResetScrollView(scrollView, moveV3);
        return;
    }

    /// <summary>
    /// 数据->界面的方法
    /// </summary>
    /// <param name="mainConver"></param>
    /// <param name="converItem"></param>
    private void DataToItem(ConversionItemInfo mainConver, BattleConversionItem converItem)
    {
        // The icon is sized pixel-perfect from its sprite and then enlarged 1.8 times.
        converItem.Tu_Item.spriteName = mainConver.MainTokenIcon;
        converItem.Tu_Item.MakePixelPerfect();
        converItem.Tu_Item.transform.localScale = converItem.Tu_Item.transform.localScale * 1.8f;
        // Arabic swaps the two labels: the upper one shows gainedMoney and the lower one "X" plus
        // givingMoney. Other languages show givingMoney above and "X" plus gainedMoney below.
        if (GlobalPlayerInfo.instance.Language == ScriptLanguage.Arabic)
        {
            converItem.Lab_up.text = mainConver.gainedMoney.ToString();
            converItem.Lab_down.text = "X" + mainConver.givingMoney;
        }
        else
        {
            converItem.Lab_up.text = mainConver.givingMoney.ToString();
            converItem.Lab_down.text = "X" + mainConver.gainedMoney;
        }
        string pay = null;
        // Only Chinese uses the yuan sign. Every other language, Arabic included, appends a dollar
        // sign to the price text that CreateConversionItemInfo produced.
        if (GlobalPlayerInfo.instance.Language == ScriptLanguage.Chinese)
        {
            pay = "元";
        }
        else
        {
            pay = "$";
        }
        converItem.Lab_Taskbook.text = mainConver.PayTokenCount + pay;
        // buyClick also calls this method to redraw the old selection, and resetting the
        // background here is what clears that item's highlight.
        converItem.Tu_Back.spriteName = "bg_smallbox";
        converItem.data = mainConver;
        // The click handler reads the clicked object back from the event and then its
        // BattleConversionItem.data, so data must be set before this.
        _root.addGoEvent(converItem.gameObject, Events.MOUSE_CLICK, buyClick);
    }

    private ConversionItemInfo CreateConversionItemInfo(int ItemId, int packIndex, int i, ConversionItemType itemType)
    {
        // packIndex indexes the price and amount arrays. It must be in range for CommodityMoneyCh
        // or CommodityMoneyEn, for PayDiamondForGold, and for the array of its own kind.
        ConversionItemInfo commodityItem = new ConversionItemInfo();
        commodityItem.ItemId = ItemId;
        commodityItem.ArrayId = packIndex;
        commodityItem.ItemType = itemType;
        // Chinese and Arabic read CommodityMoneyCh and English reads CommodityMoneyEn. Any other
        // language leaves PayTokenCount null, which C# concatenation in DataToItem shows as the
        // currency sign alone.
        switch (GlobalPlayerInfo.instance.Language)
        {
            case ScriptLanguage.Chinese:
                commodityItem.PayTokenCount = CsConst.CommodityMoneyCh[packIndex].ToString();
                break;
            case ScriptLanguage.English:
                commodityItem.PayTokenCount = CsConst.CommodityMoneyEn[packIndex].ToString();
                break;
            case ScriptLanguage.Arabic:
                commodityItem.PayTokenCount = CsConst.CommodityMoneyCh[packIndex].ToString();
                break;
        }

        if (itemType == ConversionItemType.BUY_DIAMOND)
        {
            commodityItem.SellTokenIcon = "bg_diamond";
            commodityItem.MainTokenIcon = "bg_stone" + (packIndex + 1);
            // gainedMoney is ten times PayDiamondForGold and givingMoney is the rest of the pack.
            // With 60 diamonds and PayDiamondForGold 2, gainedMoney is 20 and givingMoney is 40.
            commodityItem.givingMoney = CsConst.CommodityDiamondNum[packIndex] - CsConst.PayDiamondForGold[packIndex] * 10;
            commodityItem.gainedMoney = CsConst.PayDiamondForGold[packIndex] * 10;
            // Compares the overall slot i with LocateItem, where -1 means no slot is marked. Only
            // diamond packs set SelectState.
            if (i == PlayerStoreData.Instance.LocateItem && PlayerStoreData.Instance.LocateItem != -1)
            {
                commodityItem.SelectState = true;
            }
            else
            {
                commodityItem.SelectState = false;
            }

        }
        else if (itemType == ConversionItemType.BUY_GOLD)
        {
            commodityItem.SellTokenIcon = "bg_gold";
            commodityItem.MainTokenIcon = "bg_gold" + (packIndex + 1);
            // Gold uses a factor of 1000 and the same PayDiamondForGold array, indexed by the gold
            // pack index. With 5000 gold and a factor entry of 1, gainedMoney is 1000 and
            // givingMoney is 4000.
            commodityItem.givingMoney = CsConst.CommodityGoldNum[packIndex] - CsConst.PayDiamondForGold[packIndex] * 1000;
            commodityItem.gainedMoney = CsConst.PayDiamondForGold[packIndex] * 1000;
        }
        return commodityItem;
    }

    /// <summary>
    /// 物品点击方法，界面发生变化
    /// </summary>
    /// <param name="evt"></param>
    private void buyClick(Events evt)
    {
        // The clicked object arrives under the key "go" in the event data; a null object ends the
        // click with a log line.
        GameObject childGo = (GameObject)(evt.data.get("go"));
        if (childGo == null)
        {
            Debug.Log("buy click go is null");
            return;
        }
        BattleConversionItem childConver = childGo.transform.GetComponent<BattleConversionItem>();
        // Highlights the clicked item before the old selection is redrawn.
        childConver.Tu_Back.spriteName = "bg_smallbox1";
        // The item that carried the previous selection ID is redrawn through DataToItem, which
        // restores its unselected background. The loop relies on the two lists sharing indices.
        int beforeConvertionID = selectedConversionID;
        selectedConversionID = childConver.data.ItemId;
        for (int i = 0; i < ALLConversionItem.Count; i++)
        {
            if (ALLConversionItem[i].ItemId == beforeConvertionID)
            {
                GameObject obj = shopTaskItemListClon[i];
                BattleConversionItem itemConver = obj.GetComponent<BattleConversionItem>();
                DataToItem(ALLConversionItem[i], itemConver);
            }
        }
        selectedConversionID = childConver.data.ItemId;
        Debug.Log("buyClick:" + childConver.data.ItemId);

        // The purchase itself starts from the item's ArrayId, not from its ItemId.
        buyMoney(childConver.data, childConver);
    }

    public void buyMoney(ConversionItemInfo mainConver, BattleConversionItem converItem)
    {
        // Resetting buyTypeGlobal to Null marks this as a plain shop purchase.
        // GainDiamondAfterPaid later uses that to allow the first-charge reward and to skip
        // CommonFunction.afterBuyMoney.
        GameData.buyTypeGlobal = BuyType.Null;
        switch (mainConver.ItemType)
        {
            case ConversionItemType.BUY_DIAMOND:
                rechargeCall(mainConver.ArrayId, true);
                break;
            case ConversionItemType.BUY_GOLD:
                rechargeCall(mainConver.ArrayId, false);
                break;
        }
    }

    public void rechargeCall(int commodityIndex, bool buyDiam)
    {
        // These channels first go through the RechargeAlertModule dialog, which receives the pack
        // index and kind. All other channels start payment at once through OnAttemptBuyDiamond.
        if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.LeDong || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.EgamePay || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Egame3Pay || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.UnicomPay || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Unicom3Pay ||
        GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileMMPay ||
        GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileJDPay)
        {
            RechargeAlertModule.instance.show();
            RechargeAlertModule.instance.setRechargeInfo(commodityIndex, buyDiam);
        }
        else
        {
            OnAttemptBuyDiamond(commodityIndex, buyDiam);
        }
    }

    /// <summary>
    /// Uses the same channel split as rechargeCall. The goods name, description and flag reach only
    /// the dialog; the direct path passes only the index and kind.
    /// </summary>
    public void rechargeGoodsCall(int commodityIndex, bool buyDiam, string goodsName, string goodsDesc, bool showFlag)
    {
        if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.LeDong || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.EgamePay || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Egame3Pay || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.UnicomPay || GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Unicom3Pay ||
        GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileMMPay ||
        GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.MobileJDPay)
        {
            RechargeAlertModule.instance.show();
            RechargeAlertModule.instance.setGoodsInfo(commodityIndex, buyDiam, goodsName, goodsDesc, showFlag);
        }
        else
        {
            OnAttemptBuyDiamond(commodityIndex, buyDiam);
        }
    }

    public void OnAttemptBuyDiamond(int commodityIndex, bool buyDiam)
    {
        // With the daily check on, the price is read from CommodityMoneyCh at the same index for
        // diamonds and gold. A false result from checkChargeFlag stops here, before any state
        // changes.
        if (GameConstants.checkRechargeDaily)
        {
            if (!checkChargeFlag(CsConst.CommodityMoneyCh[commodityIndex]))
                return;
        }
        Debug.Log("平台不是拇指玩~");
        // Arms DepositDiamond: a later success credits once and clears this flag, so a repeated
        // success event is ignored.
        GameData.payFlag = true;

        // Stored in the field because the channel helpers and the index-based success handler read
        // commodityIndex rather than a parameter.
        this.commodityIndex = commodityIndex;

        Debug.Log("支付信息:" + commodityIndex + "@" + buyDiam);
        // Both strings are built before the channel switch, even for channels that ignore them.
        string payID = getPayID(commodityIndex, buyDiam);
        string payDesc = getPaydesc(commodityIndex, buyDiam);
        isZhiFu = true;

        // Each case calls the helper that finds that channel's agent by GameObject name. IAppPay
        // only records the index, and None does nothing.
        switch (GlobalPlayerInfo.instance.payChannelOnlyPay)
        {
            case IAPPlugin.IAppPay:
                this.commodityIndex = commodityIndex;
                break;
            case IAPPlugin.StoreKit:
                this.commodityIndex = commodityIndex;
                {
                    this.commodityIndex = commodityIndex;
                    // This channel passes the pack index itself instead of the pay ID.
                    IAPPayForDFI(commodityIndex, payDesc);
                }
                break;
            case IAPPlugin.None: break;
            case IAPPlugin.YinBeiKe:
                YinBeiKePayForDfi(payID, payDesc);
                break;
            case IAPPlugin.YiXun:
                YiXunPayForDfi(payID, payDesc);
                break;
            case IAPPlugin.WeiPai:
                WeiPaiPayForDfi(payID, payDesc);
                break;
            case IAPPlugin.LeDong:
                LeDongPayForDfi(payID, payDesc);
                break;
            case IAPPlugin.GooglePlay:
                GooglePayForDfi(payID, payDesc);
                break;
            case IAPPlugin.Payment:
                PaymentPayForDfi(payID, payDesc);
                break;
            case IAPPlugin.AndriodAppPay:
                MmPayForDFI(payID, payDesc);
                break;
            case IAPPlugin.NbPay:
                NbMobileMmPay(payID, payDesc);
                break;
            case IAPPlugin.UnicomPay:
                UnicomPayForDfi(payID, payDesc);
                break;
            case IAPPlugin.Unicom3Pay:
                Unicom3PayForDfi(payID, payDesc);
                break;
            case IAPPlugin.EgamePay:
                EgamePayForDfi(payID, payDesc);
                break;
            case IAPPlugin.Egame3Pay:
                Egame3PayForDfi(payID, payDesc);
                break;
            case IAPPlugin.MobileMMPay:
                MobileMMPayForDfi(payID, payDesc);
                break;
            case IAPPlugin.MobileJDPay:
                MobileJDPayForDfi(payID, payDesc);
                break;
            case IAPPlugin.XiaoMiPay:
                XiaoMiPayForDFI(payID, payDesc);
                break;
            case IAPPlugin.ThreehundredAndSixty:
                ThreeSixZeroPayForDfi(payID, payDesc);
                break;
        }
    }
    /// <summary>
    /// Channel name as a string. getPayID updates it and payHuobi uses it as the lookup key, so
    /// payHuobi sees the channel of the last ID built. Before any getPayID call it keeps its
    /// initializer.
    /// </summary>
    private string payChannelOnlyPayOnly = "YinBeiKe";

    private string getPayID(int commodityIndex, bool buyDiam)
    {
        Debug.Log("commodityIndex：" + commodityIndex + "         buyDiam:" + buyDiam.ToString());
        {
            // The item key is a kind digit followed by the index: diamond pack 2 gives "12" and
            // gold pack 2 gives "02". StaticGameData.GetChargeID maps that key together with the
            // channel name to the pay ID.
            string item = commodityIndex.ToString();
            string identifier = string.Empty;
            if (buyDiam)
            {
                item = "1" + item;
            }
            else
            {
                item = "0" + item;
            }
            payChannelOnlyPayOnly = GlobalPlayerInfo.instance.payChannelOnlyPay.ToString();
            identifier = StaticGameData.GetChargeID(payChannelOnlyPayOnly, item);
            Debug.Log("支付id：" + identifier);
            return identifier;
        }
    }

    private string getPaydesc(int commodityIndex, bool buyDiam)
    {
        string payDesc = string.Empty;
        if (buyDiam)
        {
            // Fields are joined with "#". For diamonds they are PayDiamondForGold, the diamond
            // count with the diamond word, then the count again. For gold they are the
            // CommodityMoneyCh price, the gold count with the gold word, then the count; a gold
            // pack with price 6 and 5000 gold gives "6#5000金币#5000".
            payDesc = CsConst.PayDiamondForGold[commodityIndex] + "#" + CsConst.CommodityDiamondNum[commodityIndex] + "钻石#" +
                CsConst.CommodityDiamondNum[commodityIndex];
        }
        else
        {
            payDesc = CsConst.CommodityMoneyCh[commodityIndex] + "#" + CsConst.CommodityGoldNum[commodityIndex] + "金币#" + CsConst.CommodityGoldNum[commodityIndex];
        }
        return payDesc;
    }

    private bool checkChargeFlag(int money)
    {
        Debug.Log("PlayerStoreData.Instance.dailyChargeMoney1:" + PlayerStoreData.Instance.dailyChargeMoney + "  money:" + money);
        // Blocks when the stored daily total, or that total plus this price, passes
        // GameData.dailyChargeSX. With a cap of 500, a total of 480 and a price of 30, 510 is over
        // the cap. If CommonFunction.CheckCommonDate accepts the stored last charge time, 30 is
        // added, a message is shown and false is returned; otherwise the total resets to 0 and the
        // purchase goes on.
        if (PlayerStoreData.Instance.dailyChargeMoney > GameData.dailyChargeSX || PlayerStoreData.Instance.dailyChargeMoney + money > GameData.dailyChargeSX)
        {
            if (CommonFunction.CheckCommonDate(PlayerStoreData.Instance.dailyChargeLastTime))
            {
                PlayerStoreData.Instance.dailyChargeMoney += money;
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("chargeSXDesc"), true, false, true);
                return false;
            }
            else
            {
                PlayerStoreData.Instance.dailyChargeMoney = 0;
            }
        }
        Debug.Log("PlayerStoreData.Instance.dailyChargeMoney5:" + PlayerStoreData.Instance.dailyChargeMoney + "  money:" + money);
        return true;
    }

    /**
     * 判断是否为自由玩or联通
     */
    private bool isMZandUnicom()
    {
        Debug.Log(GameData.PTDesc);
        // Each rule compares GameData.PTDesc with a platform name from the PTName script and
        // GameData.simiYYS with a code. A match shows that platform's lock message and returns
        // true.
        if (GameData.PTDesc == StaticGameScripts.GetSceneScript("PTName").GetScript("MuZhiWan") && GameData.simiYYS == 2)
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("UnicomPayLock"), true, false, true);
            return true;
        }
        if (GameData.PTDesc == StaticGameScripts.GetSceneScript("PTName").GetScript("MeiZu") && GameData.simiYYS == 3)
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("EgamePayLock"), true, false, true);
            return true;
        }
        if (GameData.PTDesc == StaticGameScripts.GetSceneScript("PTName").GetScript("LiQu"))
        {
            if (GameData.simiYYS == 2 || GameData.simiYYS == 3)
            {
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("LiQuPayLock"), true, false, true);
                return true;
            }
        }
        return false;
    }

    /**
     * 获取商品信息（游戏名，说明，价格）
     */
    private void getDesc(string item)
    {
        // Looks up a list index for the channel and code, then prefixes the localized ShopDesc
        // entry for that index. The result goes into the itemDesc field rather than a return
        // value.
        int listindex = StaticGameData.GetChargeListIndex(GlobalPlayerInfo.instance.payChannelOnlyPay.ToString(), item);
        itemDesc = "立即购买" + StaticGameScripts.GetSceneScript("ShopDesc").GetScript(listindex.ToString());
        Debug.Log("getDesc:" + itemDesc);
    }

    private void NbMobileMmPay(string itemCode, string payDesc)
    {
        // The text is the localized YouWillPay phrase, the CommodityMoneyCh price, ToBuyDFI, the
        // diamond count and the diamond word, followed by "@" and payDesc. The agent is found by
        // object name, and IsBuyToken is set on it before paying.
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("YouWillPay") + CsConst.CommodityMoneyCh[commodityIndex] + StaticGameScripts.GetSceneScript("Shop").GetScript("ToBuyDFI")
        + CsConst.CommodityDiamondNum[commodityIndex] + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().IsBuyToken = true;
        GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().PayMoneyBy91Sdk(itemCode, itemDesc);
    }
    /**
    * 移动MM支付,是安卓应用的话用的话使用此方法
    */
    private void MmPayForDFI(string itemCode, string payDesc)
    {
        // Uses the same text layout as NbMobileMmPay and sends it to the agent on the object named
        // IMmAppPayAgent.
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("YouWillPay") + CsConst.CommodityMoneyCh[commodityIndex] + StaticGameScripts.GetSceneScript("Shop").GetScript("ToBuyDFI")
        + CsConst.CommodityDiamondNum[commodityIndex] + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("IMmAppPayAgent").GetComponent<MmSdkAgent>().PayMoneyByMMSdk(itemCode, itemDesc);
    }

    /**
     * 联通
     */
    private void UnicomPayForDfi(string itemCode, string payDesc)
    {
        // The text is the localized Buy word, the diamond count at commodityIndex and the diamond
        // word, then "@" and payDesc. This helper and the similar ones below use
        // CommodityDiamondNum whatever kind buyDiam chose.
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        itemDesc = itemDesc + '@' + payDesc;
        Debug.Log(itemDesc);
        GameObject.Find("UnicomPayAgent").GetComponent<UnicomPayAgent>().PayMoneyByUnicomSdk(itemCode, itemDesc);
    }

    private void Unicom3PayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("Unicom3PayAgent").GetComponent<Unicom3PayAgent>().PayMoneyByUnicomSdk(itemCode, itemDesc);
    }

    /**
     * 电信
     */
    private void EgamePayForDfi(string itemCode, string payDesc)
    {
        // getDesc fills the itemDesc field from the pay ID, and that field, not a local, is
        // extended and passed on.
        getDesc(itemCode);
        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("EgamePayAgent").GetComponent<EgamePayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
    }

    private void Egame3PayForDfi(string itemCode, string payDesc)
    {
        // Follows the same flow as EgamePayForDfi, aimed at the Egame3PayAgent object.
        getDesc(itemCode);
        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("Egame3PayAgent").GetComponent<Egame3PayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
    }

    /**
     * 移动Mm支付
     */
    private void MobileMMPayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        itemDesc = itemDesc + '@' + payDesc;
        // Uses the same Buy text layout as UnicomPayForDfi; the call goes to the agent's
        // PayMoneyByEgameSdk method.
        GameObject.Find("MobileMMPayAgent").GetComponent<MobileMMPayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
    }


    /// <summary>
    /// Uses the same text layout as UnicomPayForDfi. Each helper in this run differs only in the
    /// object name it finds and the agent method it calls.
    /// </summary>
    private void YinBeiKePayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("YinBeiKePayAgent").GetComponent<YinBeiKePayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
    }

    private void YiXunPayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
         + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("YiXunPayAgent").GetComponent<YiXunPayAgent>().PayMoneyByYiXunSdk(itemCode, itemDesc);
    }

    private void WeiPaiPayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("WeiPaiPayAgent").GetComponent<WeiPaiPayAgent>().PayMoneyByWeiPaiSdk(itemCode, itemDesc);
    }

    private void LeDongPayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("LeDongPayAgent").GetComponent<LeDongPayAgent>().PayMoneyByLeDongSdk(itemCode, itemDesc);
    }

    private void GooglePayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("GooglePayAgent").GetComponent<GooglePayAgent>().PayMoneyByGoogleSdk(itemCode, itemDesc);
    }

    private void PaymentPayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

        itemDesc = itemDesc + '@' + payDesc;
        GameObject.Find("PaymentPayAgent").GetComponent<PaymentPayAgent>().PayMoneyByPaymentSdk(itemCode, itemDesc);
    }

    private void MobileJDPayForDfi(string itemCode, string payDesc)
    {
        string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + CsConst.CommodityDiamondNum[commodityIndex]
        + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        itemDesc = itemDesc + '@' + payDesc;

        GameObject.Find("MobileJDPayAgent").GetComponent<MobileJDPayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
    }

    private void XiaoMiPayForDFI(string itemCode, string payDesc)
    {
        // Only the pay ID reaches this agent; payDesc is not forwarded.
        GameObject.Find("XiaoMiSDK").GetComponent<XiaoMiPayAgent>().PayMoneyByXiaoMiSDK(itemCode);
    }

    private void IAPPayForDFI(int type, string payDesc)
    {
        // Passes the pack index, so this channel's agent works from an index rather than a pay ID.
        GameObject.Find("IOSIAPAgent").GetComponent<IOSIAPAgent>().PayMoneyByIAP(type);
    }

    private void ThreeSixZeroPayForDfi(string itemCode, string payDesc)
    {
        // Passes only the pay ID.
        GameObject.Find("IThreeSixZeroAgent").GetComponent<ThreeSixZeroAgent>().ThreeSixZeroPay(itemCode);
    }

    /// <summary>
    /// Channel success handlers follow one pattern: clear the pending state, then credit using
    /// GameData.currentCode, whose value is set outside this class. Failure and cancel handlers
    /// only clear the pending state.
    /// </summary>
    private void UnicomPayAgent_OnUnicomSuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void UnicomPayAgent_OnUnicomFaild()
    {
        OnTransactionComplete();
    }

    private void UnicomPayAgent_OnUnicomCancel()
    {
        OnTransactionComplete();
    }

    private void Unicom3PayAgent_OnUnicomSuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void Unicom3PayAgent_OnUnicomFaild()
    {
        OnTransactionComplete();
    }

    private void Unicom3PayAgent_OnUnicomCancel()
    {
        OnTransactionComplete();
    }


    private void EgamePayAgent_OnEgameSuccess()
    {
        Debug.Log("电信一键升级支付成功~");
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void EgamePayAgent_OnEgameFaild()
    {
        OnTransactionComplete();
    }

    private void EgamePayAgent_OnEgameCancel()
    {
        OnTransactionComplete();
    }


    private void Egame3PayAgent_OnEgameSuccess()
    {
        Debug.Log("Egame3PayAgent_OnEgameSuccess~");
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void Egame3PayAgent_OnEgameFaild()
    {
        OnTransactionComplete();
    }

    private void Egame3PayAgent_OnEgameCancel()
    {
        OnTransactionComplete();
    }

    private void MobileMMPayAgent_OnMobileMMSuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void MobileMMPayAgent_OnMobileMMFaild()
    {
        OnTransactionComplete();
    }

    private void MobileMMPayAgent_OnMobileMMCancel()
    {
        OnTransactionComplete();
    }

    private void MobileJDPayAgent_OnMobileJDSuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void MobileJDPayAgent_OnMobileJDFaild()
    {
        OnTransactionComplete();
    }

    private void MobileJDPayAgent_OnMobileJDCancel()
    {
        OnTransactionComplete();
    }

    private void ThreeSixZeroAgent_OnTSZPayCancel()
    {
        OnTransactionComplete();
    }

    private void ThreeSixZeroAgent_OnTSZPayFaild()
    {
        OnTransactionComplete();
    }

    private void ThreeSixZeroAgent_OnTSZPaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void XiaoMiPayAgent_OnXMPayCancel()
    {
        OnTransactionComplete();
    }

    private void XiaoMiPayAgent_OnXMPayFaild()
    {
        OnTransactionComplete();
    }

    private void XiaoMiPayAgent_OnXMPaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void YinBeiKePayAgent_OnYinBeiKePayCancel()
    {
        OnTransactionComplete();
    }

    private void YinBeiKePayAgent_OnYinBeiKePayFaild()
    {
        OnTransactionComplete();
    }

    private void YinBeiKePayAgent_OnYinBeiKePaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void YiXunPayAgent_OnYiXunPayCancel()
    {
        OnTransactionComplete();
    }

    private void YiXunPayAgent_OnYiXunPayFaild()
    {
        OnTransactionComplete();
    }

    private void YiXunPayAgent_OnYiXunPaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void PaymentPayAgent_OnPaymentPayCancel()
    {
        OnTransactionComplete();
    }

    private void PaymentPayAgent_OnPaymentPayFaild()
    {
        OnTransactionComplete();
    }

    private void PaymentPayAgent_OnPaymentPaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void WeiPaiPayAgent_OnWeiPaiPayCancel()
    {
        OnTransactionComplete();
    }

    private void WeiPaiPayAgent_OnWeiPaiPayFaild()
    {
        OnTransactionComplete();
    }

    private void WeiPaiPayAgent_OnWeiPaiPaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void LeDongPayAgent_OnLeDongPayCancel()
    {
        OnTransactionComplete();
    }

    private void LeDongPayAgent_OnLeDongPayFaild()
    {
        OnTransactionComplete();
    }

    private void LeDongPayAgent_OnLeDongPaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void GooglePayAgent_OnGooglePayCancel()
    {
        OnTransactionComplete();
    }

    private void GooglePayAgent_OnGooglePayFaild()
    {
        OnTransactionComplete();
    }

    private void GooglePayAgent_OnGooglePaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void NbSdkPayAgent_OnNbPaySuccess()
    {
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void NbSdkPayAgent_OnNbPayFaild()
    {
        OnTransactionComplete();
    }

    private void NbSdkPayAgent_OnNbPayCancel()
    {
        OnTransactionComplete();
    }

    /// <summary>
    /// These handlers follow the same pattern as the channel handlers above, and a verify failure
    /// is treated like any other failure.
    /// </summary>
    private void OnIAPPaySuccess()
    {
        Debug.Log("IAP Success ------");
        OnTransactionComplete();
        DepositDiamond(GameData.currentCode);
    }

    private void OnIAPPayCanceled()
    {
        OnTransactionComplete();
    }

    private void OnIAPPayFaild()
    {
        OnTransactionComplete();
    }

    private void OnIAPPayVerifyFailed()
    {
        OnTransactionComplete();
    }

    private void MmSdkAgent_onMmFailure()
    {
        OnTransactionComplete();
    }

    /// <summary>
    /// Credits by the stored commodityIndex through GainDiamondByPay. That path bypasses the
    /// payFlag check, payHuobi and the daily total update.
    /// </summary>
    private void MmSdkAgent_onMmSuccess()
    {
        OnTransactionComplete();
        GainDiamondByPay(commodityIndex);
    }

    private void MmSdkAgent_onMmPayCancel()
    {
        OnTransactionComplete();
    }

    private void DepositDiamond(string itemCode)
    {
        // payFlag is true only between OnAttemptBuyDiamond and the first credit. A repeated
        // success event, or a call with no purchase started, is logged and ignored.
        if (!GameData.payFlag)
        {
            Debug.Log("已经支付过商品给玩家了~");
            return;
        }
        GameData.payFlag = false;
        Debug.Log("itemCode:" + itemCode);
        payHuobi(itemCode);
    }

    private void payHuobi(string code)
    {
        Debug.Log("payChannelOnlyPayOnly:" + payChannelOnlyPayOnly + "     code:" + code);
        // The first character of the level data is the kind flag and the second is the pack index,
        // so packs above 9 cannot be expressed, and int.Parse throws if either is not a digit.
        // Data starting "13" credits CommodityDiamondNum[3]; any flag other than 1 credits gold.
        string data = StaticGameData.GetChargeLevelData(payChannelOnlyPayOnly, code);
        int flag = int.Parse(data.Substring(0, 1));
        int packID = int.Parse(data.Substring(1, 1));
        Debug.Log("payChannelOnlyPay:" + payChannelOnlyPayOnly.ToString() + "        packID: " + packID);
        if (flag == 1)
        {//钻石
            GainDiamondAfterPaid(CsConst.CommodityDiamondNum[packID], flag);
        }
        else
        {//金币
            GainDiamondAfterPaid(CsConst.CommodityGoldNum[packID], flag);
        }
        // The daily total grows by the CommodityMoneyCh price for packID, the same value
        // checkChargeFlag compares with the cap. The time stored here is what CheckCommonDate
        // tests later.
        PlayerStoreData.Instance.dailyChargeMoney += CsConst.CommodityMoneyCh[packID];
        PlayerStoreData.Instance.dailyChargeLastTime = NetTime.NTPTimeClient.GetInternetTime().ToString();
    }

    private void GainDiamondAfterPaid(int money, int buyDiamondFlag)
    {
        Debug.Log("money=" + money + "  buyDiamondFlag:" + buyDiamondFlag);
        int totalDiamondFromThisTransaction = money;
        if (buyDiamondFlag == 1)
        {
            PlayerStoreData.Instance.setDiamond(totalDiamondFromThisTransaction, PlayerStoreData.ConsumptionType.Pay, "充值");
            // CumulaRecharge is set to this transaction's amount, not added to.
            PlayerStoreData.Instance.CumulaRecharge = totalDiamondFromThisTransaction;
        }
        else
        {
            PlayerStoreData.Instance.setGold(totalDiamondFromThisTransaction, PlayerStoreData.ConsumptionType.Pay, "充值");
        }
        Debug.Log("commodityIndex=" + commodityIndex);
        // The first-charge reward is given only when ShouChongGiftType is still 0 and the purchase
        // came through buyMoney, which left buyTypeGlobal at Null. Setting the type to 1 stops a
        // second grant.
        if (PlayerStoreData.Instance.ShouChongGiftType == 0)
        {
            Debug.Log("领取48充值礼包");
            if (GameData.buyTypeGlobal == BuyType.Null)
            {
                PlayerStoreData.Instance.ShouChongGiftType = 1;
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("GetShouChong"), true, false, true);
            }
        }
        // Saved after the currency and reward state change, and before the panels that show them
        // are refreshed.
        PlayerStoreData.Instance.SaveData();
        Debug.Log("当前金币和钻石数量:" + PlayerStoreData.Instance.Gold + "@" + PlayerStoreData.Instance.Diamond);
        // A non-Null buyTypeGlobal means other code started the purchase, so
        // CommonFunction.afterBuyMoney runs its follow-up.
        if (GameData.buyTypeGlobal != BuyType.Null)
        {
            CommonFunction.afterBuyMoney();
        }
        // The shop and level headers are refreshed only if those panels are registered in
        // GameData.
        if (GameData.shopNgui != null)
        {
            GameData.shopNgui.refleshShopTop();
        }
        if (GameData.levelPanelManager != null)
        {
            GameData.levelPanelManager.refleshLevelTop();
        }
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("MainMenu").GetScript("BuySuccess"), true);
    }

    private void GainDiamondByPay(int commodityInde)
    {
        // Indexes CommodityDiamondNum, so this path always credits diamonds.
        GainDiamondAfterPaidInToken(CsConst.CommodityDiamondNum[commodityInde], commodityInde);
    }

    private void GainDiamondAfterPaidInToken(int dfi, int commodity)
    {
        PlayerStoreData.Instance.setDiamond(dfi, PlayerStoreData.ConsumptionType.Pay, "充值");
        PlayerStoreData.Instance.CumulaRecharge = dfi;
        // Reward 1 needs more diamonds than pack 0 holds, commodity equal to 1, and
        // AddUpGetPrizeStates[commodity] still false. That array entry is read before the
        // commodity test, so commodity must be within its length. Reward 0 needs both
        // PrizeHaveOrNo[0] and AddUpGetPrizeStates[0] to be false.
        if (dfi > CsConst.CommodityDiamondNum[0] && !PlayerStoreData.Instance.AddUpGetPrizeStates[commodity] && commodity == 1)
        {
            CommonFunction.getChongZhiGift(1);
        }
        if (!PlayerStoreData.Instance.PrizeHaveOrNo[0] && !PlayerStoreData.Instance.AddUpGetPrizeStates[0])
        {
            CommonFunction.getChongZhiGift(0);
        }
    }

    void OnTransactionComplete()
    {
        // Goes through the static instance, so the flag is cleared on the module the rest of the
        // game reads.
        instance.isZhiFu = false;
        // Unpauses the battle only when a scene manager exists and WeaponTSModule's view is
        // hidden, so an open weapon view keeps the game paused.
        if (SceneManager != null && !WeaponTSModule.instance.isShowView)
            SceneManager.PauseGame(false, 0);
    }

    void SetActiveOnTransaction(bool active)
    {
        // For one channel the loading mask also follows the state: inactive shows it with the
        // WaitOne text, and active disables the component.
        SetActive(active);
        if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.StoreKit)
        {
            Debug.Log(active);
            if (!active)
            {
                GetComponent<UISceneLoadingMask>().Show(StaticGameScripts.GetSceneScript("MainMenu").GetScript("WaitOne"));
            }
            else
            {
                GetComponent<UISceneLoadingMask>().enabled = false;
            }
        }
    }

    private HorizontalTouchSlidePanel purchasePanel;

    public void SetActive(bool active)
    {
        purchasePanel.Active = active;
    }

    private void viewShowComplete(Events evt)
    {
        // A time scale of 0 stops time-scaled updates and physics until something sets it back.
        Time.timeScale = 0;
    }

    public override void hide()
    {
        base.hide();
    }

    private BattleSceneManager sceneManager;
    private BattleSceneManager SceneManager
    {
        get
        {
            // Unity's overloaded bool check treats a destroyed object as missing, so a destroyed
            // manager is fetched again from SceneTalkManager instead of being returned.
            if (!sceneManager)
            {
                sceneManager = SceneTalkManager.instance.battleSceneManager;
            }
            return sceneManager;
        }
    }
}
}
