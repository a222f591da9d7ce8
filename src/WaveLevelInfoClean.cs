/// <summary>
/// 武器各强化等级的战斗力倍数（StaticGameData.WaveLevelInfoDatas[武器编号]），powerClean[等级 - 1]。
/// </summary>
public class WaveLevelInfoClean
{
    public int[] powerClean;
}
