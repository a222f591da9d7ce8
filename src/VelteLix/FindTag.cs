using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 按 tag 找场景里激活的物体（如 "Player" 的主角、"Gold" 的金币）。
	/// </summary>
	public class FindTag
	{
		private static FindTag _instance = null;

		public static FindTag instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new FindTag();
				}
				return _instance;
			}
		}

		/// <summary>
		/// 每次都在场景里重新查找，所以结果总是此刻的（now 为 true 的调用方要的就是这个）。
		/// </summary>
		public GameObject[] finds(string tag, bool now = false)
		{
			return GameObject.FindGameObjectsWithTag(tag);
		}
	}
}
