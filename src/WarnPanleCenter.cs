/*
 * A component whose one public method starts a paid unlock, either directly through
 * GameData.eventHandleFunction or by way of the currency exchange.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 解锁英雄的提示面板("WarnPanel")
/// </summary>
public class WarnPanleCenter : MonoBehaviour
{
    /// <summary>
    /// 付费解锁英雄 heroId: 价格 5000 及以上用金币, 否则用钻石(同 EventHandleFunction.buyHeroCallBack)。
    /// 钱够就解锁; 不够打开兑换界面, 付款成功后 afterBuyMoney 再回调解锁。
    /// </summary>
    public void GetHeroModelByPay(int heroId)
    {
        CharacterStoreData hero = PlayerStoreData.Instance.charData[heroId - 1];
        // Nothing happens for a hero that is already unlocked, or when no EventHandleFunction
        // exists.
        if (!hero.isLocked || GameData.eventHandleFunction == null)
        {
            return;
        }
        GameData.currentUnlockHeroId = heroId;
        // Example: an unlockMoney of 5000 is checked against gold, and 4999 against diamonds.
        bool useGold = hero.unlockMoney >= 5000;
        int money = useGold ? PlayerStoreData.Instance.Gold : PlayerStoreData.Instance.Diamond;
        if (hero.unlockMoney <= money)
        {
            GameData.eventHandleFunction.buyHeroCallBack();
        }
        else
        {
            GameData.buyTypeGlobal = BuyType.SelectHeroBuyMoney;
            BattleConversionModule.instance.OnNofityConversion(useGold);
        }
    }
}
