/*
 * Lazily fetches the fight rank module and turns a power increase into a pushed message built from
 * the player's current score.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 战斗力排行变化的提示(UI/FightRankMonoView)
	/// </summary>
	public class FightRankModule : MonoModuleInterface
	{
		private static FightRankModule _instance = null;

		public static FightRankModule instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = ModuleManager.getModule("FightRankMonoView", true) as FightRankModule;
				}
				return _instance;
			}
		}

		/// <summary>
		/// 玩家战斗力提升后: 提示 "战斗力 旧→新", 排名变了再提示上升几名、超过了谁
		/// </summary>
		public void initRankData(bool changeNPCRank, int beishu, FightRankData singleNPCData, int lastScore)
		{
			FightRankData self = PlayerStoreData.Instance.playerFightRank;
			string msg = "战斗力提升 " + lastScore + " → " + self.score;
			// The overtaking text needs both the flag and a non-null NPC; beishu is shown as the
			// number of places gained, for example 2 gives "rose 2 places, passed" plus the NPC's
			// name.
			if (changeNPCRank && singleNPCData != null)
			{
				msg += "，排名上升" + beishu + "名，超过了" + singleNPCData.name;
			}
			CommonFunction.pushMessage(msg, true, true, true);
		}
	}
}
