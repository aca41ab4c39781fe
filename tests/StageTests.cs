using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
    [Fact]
    public void TheFirstFrameShowsStageOnesStoryWithOnlyTheHand()
    {
        Scene scene = Play.load();

        Assert.Equal(StageController.StageState.STORY, scene.stageController.stageState);
        Assert.StartsWith("Your hot girlfriend finally managed to drag you out to the beach", scene.stageController.storyText.text);
        Assert.Equal(new[] { "start" }, scene.buttonsOnScreen);
        Assert.Equal(new[] { true, false, false, false, false }, scene.playerInputController.toolUIElements.Select(t => t.activeSelf));
    }
}
