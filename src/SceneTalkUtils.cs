using UnityEngine;

/// <summary>
/// 场景里创建角色
/// </summary>
public static class SceneTalkUtils
{
    // 英雄满血的血量
    public const int DefaultHp = 100;

    /// <summary>
    /// 创建当前选中英雄的主角: tag "Player", 名字为英雄名, PlayerController.isMain,
    /// CharacterStatus 的 gamingCharData 来自 PlayerStoreData.GetGamingCharData。
    /// tryGun 为 true 时用 gunId 这把枪(可以是没买的试用枪, gunId 不大于 0 时用英雄当前的枪),
    /// 否则用英雄当前装备的枪(必须已拥有); hp 不大于 0 时满血。
    /// </summary>
    public static GameObject createMainRole(bool tryGun, int gunId, int hp)
    {
        PlayerStoreData store = PlayerStoreData.Instance;
        GamingCharData data;
        if (tryGun)
        {
            data = store.GetGamingCharData(gunId > 0 ? gunId : store.SelectedChar.outfit.currentGunID);
        }
        else
        {
            data = store.GetGamingCharData();
        }

        GameObject go = new GameObject(store.SelectedChar.charName);
        go.tag = "Player";
        go.AddComponent<PlayerController>().isMain = true;
        CharacterStatus status = go.AddComponent<CharacterStatus>();
        status.gamingCharData = data;
        status.CurrentHp = hp > 0 ? hp : status.MaxHp;
        go.AddComponent<PlayerBattleStatistics>();

        WeaponData weapon = StaticGameData.GetWeaponData(data.gunID);
        if (weapon != null)
        {
            CommonFunction.changeGunWeight(go, weapon);
        }
        Debug.Log("createMainRole:" + go.name + " gun:" + data.gunID + " hp:" + status.CurrentHp);
        return go;
    }
}
