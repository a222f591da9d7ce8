/*
 * Shows heroes inside areas of the UI. Show makes an object with a UITexture, places it midway
 * between two marker objects and pushes it on a stack. Hide pops and destroys the newest one. On
 * Awake the component registers itself in GameData so screens can reach it.
 */
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

/// <summary>
/// 在界面的一块区域里展示英雄(GameData.heroRenderToTexture); Show 与 Hide 成对, 后显示的先隐藏
/// </summary>
public class HeroRenderToTexture : MonoBehaviour
{
    private List<GameObject> shows = new List<GameObject>();

    public int showCount
    {
        get { return shows.Count; }
    }

    void Awake()
    {
        GameData.heroRenderToTexture = this;
    }

    /// <summary>
    /// 在 topLeft 与 bottomRight 之间展示英雄 charId 拿着枪 gunId(tryGun: 试用枪); shootDelay 为 0 时只展示
    /// </summary>
    public void Show(GameObject topLeft, GameObject bottomRight, int charId, int gunId, bool tryGun, float shootDelay)
    {
        GameObject go = new GameObject("RenderHero_" + charId + "_" + gunId);
        // Parented under topLeft's parent because the positions below are local to that parent.
        go.transform.parent = topLeft.transform.parent;
        Vector3 a = topLeft.transform.localPosition;
        Vector3 b = bottomRight.transform.localPosition;
        // Midpoint of the two markers, with depth taken from topLeft. For example, (0,100) and
        // (200,-100) give (100,0).
        go.transform.localPosition = new Vector3((a.x + b.x) / 2, (a.y + b.y) / 2, a.z);
        go.AddComponent<UITexture>();
        shows.Add(go);
        Debug.Log("HeroRenderToTexture Show:" + go.name + " tryGun:" + tryGun + " shootDelay:" + shootDelay);
    }

    public void Hide()
    {
        // Calling Hide when nothing is shown does nothing.
        if (shows.Count == 0)
        {
            return;
        }
        GameObject go = shows[shows.Count - 1];
        shows.RemoveAt(shows.Count - 1);
        Destroy(go);
    }
}
