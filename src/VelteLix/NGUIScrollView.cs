/*
 * Simple list layout. Each added element is parented to the grid, gets scale 1 and is placed by
 * its index, so positions depend only on insertion order. clear returns every element to GamePool
 * and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 列表：元素按加入顺序排在 grid 下，每格 cellSize（horizontal 为 true 时横排，否则竖排）。
	/// clear 把元素还给对象池。
	/// </summary>
	public class NGUIScrollView
	{
		public float cellSize = 56f;
		private GameObject _grid;
		private bool _horizontal;
		private List<GameObject> _elements = new List<GameObject>();

		public NGUIScrollView(GameObject grid, bool horizontal)
		{
			_grid = grid;
			_horizontal = horizontal;
		}

		/// <summary>
		/// 从对象池取预设 prefabPath 的一个元素加入列表。
		/// </summary>
		public void addElement(string prefabPath)
		{
			GameObject go = GamePool.spawn(prefabPath, true);
			if (go != null)
			{
				addElement(go);
			}
		}

		public void addElement(GameObject go)
		{
			int index = _elements.Count;
			go.transform.parent = _grid.transform;
			go.transform.localScale = new Vector3(1, 1, 1);
			// Example: index 2 with cellSize 56 lands at x 112 when horizontal, otherwise at y
			// -112, with rows growing downward.
			go.transform.localPosition = _horizontal ? new Vector3(cellSize * index, 0, 0) : new Vector3(0, -cellSize * index, 0);
			_elements.Add(go);
		}

		public void clear()
		{
			foreach (GameObject go in _elements)
			{
				GamePool.despawn(go);
			}
			_elements.Clear();
		}
	}
}
