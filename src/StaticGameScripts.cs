/*
 * Loads one language's text resource and serves its texts by scene name. LoadScriptResource splits
 * the asset into lines and sorts them into TextScript objects keyed by scene. GetSceneScript loads
 * the table on first use with GameConstants.language. For an unknown name it creates and keeps an
 * empty scene, so callers always get an object.
 */
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

/// <summary>
/// 游戏里的文本，每种语言一个文件 Resources/Scripts/语言.txt：
/// "[场景]" 一行开始一个场景，之后每行 "键=文本"（文本里的 \n 为换行），# 开头的行是注释。
/// </summary>
public static class StaticGameScripts
{
	private static Dictionary<string, TextScript> _scenes;

	public static void LoadScriptResource(ScriptLanguage language)
	{
		// The table is replaced before the asset check, so a missing resource leaves an empty,
		// non-null table, and GetSceneScript will not try loading again.
		_scenes = new Dictionary<string, TextScript>();
		TextAsset asset = SceneTools.LoadResources("Scripts/" + language) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("StaticGameScripts: no Scripts/" + language);
			return;
		}
		TextScript scene = null;
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			if (line.Trim().Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				string name = line.Substring(1, line.Length - 2);
				// A repeated header reopens the earlier scene, so both blocks merge into one; a
				// later duplicate key overwrites the earlier text.
				if (!_scenes.TryGetValue(name, out scene))
				{
					scene = new TextScript(name);
					_scenes[name] = scene;
				}
				continue;
			}
			int split = line.IndexOf('=');
			// Lines before any header are rejected, and split <= 0 also rejects a line starting
			// with '=', which would give an empty key.
			if (scene == null || split <= 0)
			{
				Debug.LogWarning("StaticGameScripts: bad line " + line);
				continue;
			}
			scene.texts[line.Substring(0, split)] = line.Substring(split + 1).Replace("\\n", "\n");
		}
		Debug.Log("StaticGameScripts loaded " + language + ": " + _scenes.Count + " scenes");
	}

	/// <summary>
	/// 场景的文本；还没读过文本时按 GameConstants.language 读。没有这个场景时返回空的（取键时返回键）。
	/// </summary>
	public static TextScript GetSceneScript(string sceneName)
	{
		if (_scenes == null)
		{
			LoadScriptResource(GameConstants.language);
		}
		TextScript scene;
		if (!_scenes.TryGetValue(sceneName, out scene))
		{
			Debug.LogWarning("StaticGameScripts: no scene " + sceneName);
			scene = new TextScript(sceneName);
			_scenes[sceneName] = scene;
		}
		return scene;
	}
}
