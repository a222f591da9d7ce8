/*
 * Boots into the story, checks its first line, and after 14 seconds expects the main menu with
 * ButtonGo present.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class StoryTests : GameTest
{
    [Fact]
    public void StoryPlaysThenMainMenuShows()
    {
        Boot();
        Assert.Equal("一场神秘的病毒在一夜之间席卷了整座城市。", GameObject.Find("StoryLabels").GetComponent<UILabel>().text);
        Run(14);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("ButtonGo"));
    }
}
