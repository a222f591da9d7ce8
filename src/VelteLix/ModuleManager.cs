/*
 * Registry that maps a view name to its MonoModuleInterface and creates windows on demand.
 * findModule looks first in the dictionary, then for a scene object of that name. Only when create
 * is true does it instantiate UI/<name> under the UI camera. Modules add themselves through
 * register, also from MonoModuleInterface.initWindow, and remove themselves through unregister
 * when destroyed. Every path that returns a newly found or built module calls runInit, and the
 * init guard makes repeat calls harmless.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 按界面名（预设 UI/界面名 的名字）管理模块：先找已登记的、再找场景里同名的物体，
	/// 都没有时实例化预设。新建的模块先隐藏并初始化好，调用 show 才显示。
	/// </summary>
	public class ModuleManager
	{
		private static ModuleManager _instance = null;
		private Dictionary<string, MonoModuleInterface> _modules = new Dictionary<string, MonoModuleInterface>();

		public static ModuleManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ModuleManager();
				}
				return _instance;
			}
		}

		public static MonoModuleInterface getModule(string viewName, bool create)
		{
			return instance.findModule(viewName, create);
		}

		/// <summary>
		/// 有这个模块（已有的，或有 UI/界面名 预设的）时返回它，否则返回 null（调用方改用对象池里的面板）。
		/// </summary>
		public MonoModuleInterface getMonoModule(string viewName)
		{
			// create is true only when the prefab exists, so a missing prefab returns null without
			// the error log in findModule.
			return findModule(viewName, SceneTools.LoadResources("UI/" + viewName) != null);
		}

		internal void register(string viewName, MonoModuleInterface module)
		{
			_modules[viewName] = module;
		}

		internal void unregister(MonoModuleInterface module)
		{
			// Iterates over a copy, because removing from the dictionary while enumerating it
			// would throw. Every key mapped to this module is removed.
			foreach (KeyValuePair<string, MonoModuleInterface> pair in new List<KeyValuePair<string, MonoModuleInterface>>(_modules))
			{
				if ((object)pair.Value == (object)module)
				{
					_modules.Remove(pair.Key);
				}
			}
		}

		private MonoModuleInterface findModule(string viewName, bool create)
		{
			MonoModuleInterface module;
			// The null check also catches a destroyed Unity object left in the dictionary, which
			// then falls through to a fresh lookup.
			if (_modules.TryGetValue(viewName, out module) && module != null)
			{
				return module;
			}

			GameObject go = GameObject.Find(viewName);
			if (go != null && (module = go.GetComponent<MonoModuleInterface>()) != null)
			{
				register(viewName, module);
				module.runInit();
				return module;
			}
			if (!create)
			{
				return null;
			}

			GameObject prefab = SceneTools.LoadResources("UI/" + viewName) as GameObject;
			if (prefab == null)
			{
				Debug.LogError("ModuleManager: no prefab UI/" + viewName);
				return null;
			}
			go = (GameObject)Object.Instantiate(prefab);
			go.name = viewName;
			GameObject uiCamera = CommonFunction.getUICamera();
			if (uiCamera != null)
			{
				go.transform.parent = uiCamera.transform;
			}
			module = go.GetComponent<MonoModuleInterface>();
			if (module == null)
			{
				Debug.LogError("ModuleManager: UI/" + viewName + " has no module");
				Object.Destroy(go);
				return null;
			}
			register(viewName, module);
			// Deactivated before runInit, so the window stays hidden until show.
			go.SetActive(false);
			module.runInit();
			Debug.Log("ModuleManager create : " + viewName);
			return module;
		}
	}
}
