using VelteLix;

/// <summary>
/// 各界面与战斗场景之间的联络: 当前战斗场景的管理器, 以及这场战斗是否已结束
/// </summary>
public class SceneTalkManager
{
    private static SceneTalkManager _instance = null;

    public static SceneTalkManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneTalkManager();
            }
            return _instance;
        }
    }

    // BattleSceneManager 在 Awake 里登记到 GameData; 不在战斗场景时为 null
    public BattleSceneManager battleSceneManager
    {
        get { return GameData.battleSceneManager; }
    }

    // 战斗开始时为 false, 退出战斗或结束无尽挑战后为 true
    public bool isBattleFinished = false;
}
