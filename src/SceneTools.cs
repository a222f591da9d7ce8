/*
 * Thin wrappers over Unity scene loading and Resources.Load; both scene loaders log the request
 * first.
 */
using UnityEngine;

/// <summary>
/// 场景切换和资源读取。
/// </summary>
public static class SceneTools
{
	public static string loadedLevelName
	{
		get { return Application.loadedLevelName; }
	}

	public static void LoadLevel(string levelName)
	{
		Debug.Log("LoadLevel : " + levelName);
		Application.LoadLevel(levelName);
	}

	public static void LoadLevelAsync(string levelName)
	{
		Debug.Log("LoadLevelAsync : " + levelName);
		Application.LoadLevelAsync(levelName);
	}

	public static Object LoadResources(string path)
	{
		// Resources.Load returns null when nothing exists at the path, and StaticGameData casts
		// this result straight to TextAsset.
		return Resources.Load(path);
	}
}
