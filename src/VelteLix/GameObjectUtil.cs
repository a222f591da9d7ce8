/*
 * Small GameObject helpers for switching active state and for a recursive name search over a whole
 * hierarchy.
 */
using UnityEngine;

namespace VelteLix
{
	public static class GameObjectUtil
	{
		public static void show(GameObject go)
		{
			go.SetActive(true);
		}

		public static void hide(GameObject go)
		{
			go.SetActive(false);
		}

		/// <summary>
		/// 在 go 的所有子孙（含未激活的）里按名字找，深度优先，没有时返回 null。
		/// </summary>
		public static GameObject findChild(GameObject go, string name)
		{
			Transform parent = go.transform;
			for (int i = 0; i < parent.childCount; i++)
			{
				GameObject child = parent.GetChild(i).gameObject;
				if (child.name == name)
				{
					return child;
				}
				// Recursing before moving to the next sibling makes the search depth-first, so a
				// match deep in an earlier child beats a later direct child.
				GameObject found = findChild(child, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
