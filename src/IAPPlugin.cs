/// <summary>
/// 支付渠道。资源 PayChannel / PayChannelOnlyPay 里写的是这里的数值（0 表示不设置），
/// 名字（ToString）是计费表里渠道的键，所以数值和名字都不能改。
/// </summary>
public enum IAPPlugin
{
	None = 0,
	Test = 1,
	AndriodAppPay = 2,
	WeiPai = 3,
	YiXun = 4,
	YinBeiKe = 5,
	NbPay = 6,
	ThreehundredAndSixty = 7,
	EgamePay = 8,
	Egame3Pay = 9,
	UnicomPay = 10,
	Unicom3Pay = 11,
	MobileMMPay = 12,
	MobileJDPay = 13,
	LeDong = 14,
	XiaoMiPay = 15,
	GooglePlay = 16,
	Payment = 17,
	IAppPay = 18,
	/// <summary>
	/// StoreKit is the channel IOSIAPAgent requires, and its name "StoreKit" is the charge-table
	/// key that IOSIAPAgent looks product codes up under.
	/// </summary>
	StoreKit = 19
}
