/*
 * Controls the battle scene for the rest of the game. On Awake it registers itself in GameData and
 * copies the current map id. It pauses by setting Time.timeScale, and a delayed pause runs in a
 * coroutine that counts real time. Ending a battle records the result on GlobalPlayerInfo and
 * unpauses. Changing weapon swaps the player's battle data but keeps their HP, and keeps one gun
 * object under the player.
 */
using System.Collections;
using UnityEngine;
using VelteLix;

/// <summary>
/// 战斗场景管理器(场景中名为 "BattleSceneManager" 的物体): 暂停, 退出战斗, 主角复活, 换枪, 敌人死亡。
/// 战斗本身(刷怪, 射击)不在这份代码里。
/// </summary>
public class BattleSceneManager : MonoBehaviour
{
    // 复活后无敌光环持续的秒数
    public float overBornBuffTime = 3f;

    /// <summary>
    /// Made by the last changeWeapon call; it is destroyed before the next gun object is made.
    /// </summary>
    private GameObject currentGun;

    void Awake()
    {
        // Registered here so other code can reach this manager through GameData.
        GameData.battleSceneManager = this;
        SceneTalkManager.instance.isBattleFinished = false;
        // 本场战斗的地图(选关时记在 GlobalPlayerInfo), 复活等按它的玩法处理
        if (GlobalPlayerInfo.instance != null)
        {
            CommonFunction.currentMapID = GlobalPlayerInfo.instance.currentMapID;
        }
    }

    /// <summary>
    /// 暂停(Time.timeScale = 0)或继续战斗; seconds 大于 0 时过这么多秒(真实时间)再切换
    /// </summary>
    public void PauseGame(bool pause, float seconds = 0)
    {
        if (seconds > 0)
        {
            // The switch happens later: pauseLater calls back into this method with no delay.
            StartCoroutine(pauseLater(pause, seconds));
            return;
        }
        // This method sets only 0, which stops scaled time, or 1, which restores normal speed.
        Time.timeScale = pause ? 0 : 1;
        Debug.Log("PauseGame:" + pause);
    }

    IEnumerator pauseLater(bool pause, float seconds)
    {
        // 暂停时 WaitForSeconds 不走, 所以按真实时间等
        float end = Time.realtimeSinceStartup + seconds;
        // Checks once per frame. For example, seconds = 2 at a real time of 10.0 waits until real
        // time passes 12.0.
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
        PauseGame(pause);
    }

    /// <summary>
    /// 离开战斗场景: 战斗结束, 恢复时间, 记下这关是否成功
    /// </summary>
    public void OnExitBattleScene(bool success)
    {
        Debug.Log("OnExitBattleScene:" + success);
        SceneTalkManager.instance.isBattleFinished = true;
        if (GlobalPlayerInfo.instance != null)
        {
            GlobalPlayerInfo.instance.lastMissionSuccess = success;
        }
        // Unpauses so the next scene does not start with Time.timeScale still at 0.
        PauseGame(false);
    }

    /// <summary>
    /// 结束无尽挑战, 回到进入无尽模式的选英雄界面
    /// </summary>
    public void OnEndEndlessChallenge()
    {
        // Counts as a failed mission before going back to SelectHero.
        OnExitBattleScene(false);
        SceneTools.LoadLevel("SelectHero");
    }

    /// <summary>
    /// 主角复活后继续战斗
    /// </summary>
    public void OnPlayerRebirth()
    {
        Debug.Log("OnPlayerRebirth");
        PauseGame(false);
    }

    /// <summary>
    /// 复活后在主角身上加无敌光环, overBornBuffTime 秒后消失
    /// </summary>
    public void createOverBornBuff()
    {
        GameObject player = CommonFunction.getMainPlayer(true);
        if (player == null)
        {
            // With no main player, no aura is made.
            return;
        }
        GameObject buff = new GameObject("OverBornBuff");
        buff.transform.parent = player.transform;
        buff.transform.localPosition = Vector3.zero;
        // The delayed Destroy removes the aura after overBornBuffTime seconds, 3 by default.
        Destroy(buff, overBornBuffTime);
    }

    /// <summary>
    /// 敌人死亡: 尸体回收到对象池
    /// </summary>
    public void ZombieDie(EnemyStatus zombieStatus)
    {
        Debug.Log("ZombieDie:" + zombieStatus.name);
        // The enemy object is returned to GamePool, not destroyed.
        GamePool.despawn(zombieStatus.gameObject);
    }

    /// <summary>
    /// 战斗内给主角换枪(只在本场战斗): 换背包数据和武器重量, 返回新枪的物体
    /// </summary>
    public GameObject changeWeapon(int gunId)
    {
        GameObject player = CommonFunction.getMainPlayer(true);
        if (player == null)
        {
            return null;
        }
        CharacterStatus status = player.GetComponent<CharacterStatus>();
        // HP is saved first because the new GamingCharData carries its own hp. Writing it back
        // keeps the player's health through the swap.
        int hp = status.CurrentHp;
        status.gamingCharData = PlayerStoreData.Instance.GetGamingCharData(gunId);
        status.CurrentHp = hp;
        WeaponData data = StaticGameData.GetWeaponData(gunId);
        // Gun weight changes only when the gun has weapon data. Otherwise the previous weight
        // stays.
        if (data != null)
        {
            CommonFunction.changeGunWeight(player, data);
        }

        if (currentGun != null)
        {
            Destroy(currentGun);
        }
        // The new gun is named after its id, for example Gun_5, and sits at the player's origin.
        currentGun = new GameObject("Gun_" + gunId);
        currentGun.transform.parent = player.transform;
        currentGun.transform.localPosition = Vector3.zero;
        Debug.Log("changeWeapon:" + gunId);
        return currentGun;
    }
}
