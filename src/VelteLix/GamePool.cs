/*
 * Reuses GameObjects per Resources path instead of instantiating and destroying them each time.
 * Spawn pops a parked object for the path, or instantiates the prefab and records its path in
 * _paths. Despawn looks that record up to decide whether to park the object under the pool root or
 * destroy it. The singleton and its root object are both created lazily on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 对象池：按 Resources 路径实例化预设，despawn 的物体关掉放回池里（挂在场景里的 "GamePool" 物体下），
	/// 下次 spawn 同一路径时重用。不是池里出来的物体 despawn 时直接销毁。
	/// </summary>
	public class GamePool
	{
		private static GamePool _instance = null;
		/// <summary>
		/// Parked, inactive objects per path; an entry in _paths below is what marks an object as
		/// pool-made.
		/// </summary>
		private Dictionary<string, List<GameObject>> _free = new Dictionary<string, List<GameObject>>();
		private Dictionary<GameObject, string> _paths = new Dictionary<GameObject, string>();
		private GameObject _root;

		public static GamePool instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GamePool();
				}
				return _instance;
			}
		}

		private Transform root
		{
			get
			{
				// The same check recreates the root if it was destroyed.
				if (_root == null)
				{
					_root = new GameObject("GamePool");
				}
				return _root.transform;
			}
		}

		/// <summary>
		/// 取预设 path 的一个物体，放到 parent 下（null 时放在池的根物体下），active 决定是否打开。没有这个预设时返回 null。
		/// </summary>
		public GameObject createGameObject(string path, bool active, Transform parent)
		{
			GameObject go = null;
			List<GameObject> list;
			if (_free.TryGetValue(path, out list))
			{
				// Unity's == null is true for destroyed objects, so entries destroyed while parked
				// are dropped until a live one turns up.
				while (go == null && list.Count > 0)
				{
					go = list[list.Count - 1];
					list.RemoveAt(list.Count - 1);
				}
			}
			if (go == null)
			{
				GameObject prefab = SceneTools.LoadResources(path) as GameObject;
				if (prefab == null)
				{
					Debug.LogError("GamePool: no prefab " + path);
					return null;
				}
				go = (GameObject)Object.Instantiate(prefab);
				go.name = prefab.name;
				_paths[go] = path;
			}
			go.transform.parent = parent != null ? parent : root;
			go.SetActive(active);
			return go;
		}

		public static GameObject spawn(string path, bool active = false)
		{
			return instance.createGameObject(path, active, null);
		}

		public static void despawn(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			string path;
			if (!instance._paths.TryGetValue(go, out path))
			{
				Object.Destroy(go);
				return;
			}
			go.SetActive(false);
			go.transform.parent = instance.root;
			List<GameObject> list;
			if (!instance._free.TryGetValue(path, out list))
			{
				list = new List<GameObject>();
				instance._free[path] = list;
			}
			// Despawning the same object twice parks it only once, so spawn cannot hand it out
			// twice.
			if (!list.Contains(go))
			{
				list.Add(go);
			}
		}

		/// <summary>
		/// 取与语言有关的预设：先找 语言/name，没有时用 name。
		/// </summary>
		public static GameObject spawnLanguageItem(string name)
		{
			string path = GameConstants.language + "/" + name;
			if (SceneTools.LoadResources(path) == null)
			{
				path = name;
			}
			return spawn(path, true);
		}
	}
}
