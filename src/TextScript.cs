/*
 * Maps keys to texts for one scene, as filled by StaticGameScripts; a null key is logged and
 * returned as null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个场景的文本，键到文本。
/// </summary>
public class TextScript
{
	public string sceneName;
	public Dictionary<string, string> texts = new Dictionary<string, string>();

	public TextScript(string sceneName)
	{
		this.sceneName = sceneName;
	}

	/// <summary>
	/// 没有这个键时记一条日志并返回键本身。
	/// </summary>
	public string GetScript(string key)
	{
		string text;
		if (key != null && texts.TryGetValue(key, out text))
		{
			return text;
		}
		Debug.LogWarning("TextScript: no text " + sceneName + "/" + key);
		return key;
	}
}
