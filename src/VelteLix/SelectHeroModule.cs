/*
 * Hero selection module that exists only while its scene object does. Awake stores the instance,
 * so callers elsewhere must null-check it. Clicking a hero stores its id as the selected one and
 * rebuilds the shown player when its charID differs. The top bar labels are refreshed from
 * PlayerStoreData when asked.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 选英雄界面(只在 SelectHero 场景里, 其它场景 instance 为 null): 展示选中的英雄, 顶栏金币/钻石/等级
	/// </summary>
	public class SelectHeroModule : MonoModuleInterface
	{
		private static SelectHeroModule _instance = null;

		public static SelectHeroModule instance
		{
			get { return _instance; }
		}

		public UILabel goldLabel;
		public UILabel diamondLabel;
		public UILabel levelLabel;
		public UILabel heroNameLabel;

		void Awake()
		{
			_instance = this;
		}

		/// <summary>
		/// 展示英雄 charId(即当前选中的英雄): 场上主角不是他时换成他的模型(锁着的英雄也能看, 所以允许未拥有的枪)
		/// </summary>
		public void initShowHero(int charId)
		{
			GameObject player = CommonFunction.getMainPlayer(true);
			CharacterStatus status = player == null ? null : player.GetComponent<CharacterStatus>();
			// A missing player or a different hero both lead to a rebuild; the same hero keeps its
			// current model.
			if (status == null || status.gamingCharData.charID != charId)
			{
				if (player != null)
				{
					Object.DestroyImmediate(player);
				}
				SceneTalkUtils.createMainRole(true, 0, 0);
			}
			if (heroNameLabel != null)
			{
				// charData is indexed from 0 while hero ids start at 1, so hero 3 reads
				// charData[2].
				heroNameLabel.text = PlayerStoreData.Instance.charData[charId - 1].charName;
			}
		}

		/// <summary>
		/// 点英雄头像: 选中并展示这个英雄(锁着的也选中, 开始战斗时才拦住)
		/// </summary>
		public void HeroBtnOnClick(int heroId)
		{
			PlayerStoreData.Instance.selectedCharID = heroId;
			initShowHero(heroId);
		}

		// 刷新顶栏金币和钻石
		public void changeMoney()
		{
			if (goldLabel != null)
			{
				goldLabel.text = string.Empty + PlayerStoreData.Instance.Gold;
			}
			if (diamondLabel != null)
			{
				diamondLabel.text = string.Empty + PlayerStoreData.Instance.Diamond;
			}
		}

		// 刷新顶栏金币、钻石和等级
		public void ShowGoldDFILevel()
		{
			changeMoney();
			if (levelLabel != null)
			{
				levelLabel.text = string.Empty + PlayerStoreData.Instance.Level;
			}
		}
	}
}
