/*
 * Lazily fetches the battle finish module and reports that the battle has ended only while a
 * battle scene manager exists and SceneTalkManager says the battle is finished.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 战斗结算界面(UI/BattleFinishMonoView); 结算画面不在这份代码里, 这里只回答是否显示着、战斗是否已结束。
	/// </summary>
	public class BattleFinishMonoModule : MonoModuleInterface
	{
		private static BattleFinishMonoModule _instance = null;

		public static BattleFinishMonoModule instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = ModuleManager.getModule("BattleFinishMonoView", true) as BattleFinishMonoModule;
				}
				return _instance;
			}
		}

		// 当前战斗场景里的战斗已结束(退出战斗或结束无尽挑战之后)
		public bool isFinishBattle
		{
			get { return GameData.battleSceneManager != null && SceneTalkManager.instance.isBattleFinished; }
		}
	}
}
