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

		public bool changeNPCRank = false;
		// 排名上升的名次
		public int rankUp = 0;
		// 被超过的 NPC
		public FightRankData passedNPC = null;
		public int lastScore = 0;

		/// <summary>
		/// 玩家战斗力提升后: 记下变化并提示 "战斗力 旧→新", 排名变了再提示上升几名、超过了谁
		/// </summary>
		public void initRankData(bool changeNPCRank, int beishu, FightRankData singleNPCData, int lastScore)
		{
			this.changeNPCRank = changeNPCRank;
			this.rankUp = beishu;
			this.passedNPC = singleNPCData;
			this.lastScore = lastScore;

			FightRankData self = PlayerStoreData.Instance.playerFightRank;
			string msg = "战斗力提升 " + lastScore + " → " + self.score;
			if (changeNPCRank && singleNPCData != null)
			{
				msg += "，排名上升" + beishu + "名，超过了" + singleNPCData.name;
			}
			CommonFunction.pushMessage(msg, true, true, true);
		}
	}
}
