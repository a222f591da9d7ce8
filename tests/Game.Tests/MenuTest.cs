using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the menu, battle and save tests share: reading a view's labels.</summary>
public abstract class MenuTest : GameTest
{
    /// <summary>The text of a shown label inside a shown view (several views have a MessageLabel).</summary>
    protected static string Shown(string view, string label)
    {
        GameObject go = GameObject.Find(view);
        Assert.True(go != null, view + " is not on screen");
        UILabel found = go.GetComponentsInChildren<UILabel>().FirstOrDefault(l => l.name == label);
        Assert.True(found != null, label + " is not on screen in " + view);
        return found.text;
    }
}
