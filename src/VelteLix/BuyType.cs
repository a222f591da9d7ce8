/*
 * Null is the first member, so a BuyType field left at its default reads as no pending purchase.
 */
namespace VelteLix
{
	/// <summary>
	/// 当前这次充值是为了买什么（付款后 CommonFunction.afterBuyMoney 据此继续），Null 为没有。
	/// </summary>
	public enum BuyType
	{
		Null,
		ShopGuiBuyMoney,
		BattleSenceBuyeMoney,
		Born,
		SelectHeroBuyMoney,
		LolitaGift,
		SlayerGift,
		WenNiGift,
		Weapon,
		BuyTryOutGun,
		UpLevelQuick,
		ShouChongGift,
		XuanGuanTuiJianGun,
		BuyGiftPackage,
		UnlockEndlessDiamond
	}
}
