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

    [Fact]
    public void TheExampleAnswersAnArgumentThatIsNoNumberWithItsCommands()
    {
        System.Console.SetIn(new System.IO.StringReader("wait x\nmove 1 1 x\nshow\n"));

        string written = Play.output(Program.Main);

        Assert.Equal(3, written.Split("commands:").Length - 1);
        Assert.Contains("stage 1, state STORY", written);
    }

    [Fact]
    public void StartingAStageSendsItsTutorialEnemiesOneAtATime()
    {
        Scene scene = Play.load();
        Play.key(KeyCode.F2);

        Assert.True(scene.click("start"));
        Engine.Frame();

        Assert.False(scene.stageController.storyContainer.gameObject.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(scene.playerInputController.cursor.activeSelf);
        Enemy first = Assert.Single(Play.enemies(scene));
        Assert.IsType<Pufferfish>(first);
        Assert.True(first.transform.position.magnitude > 8f);
        Play.seconds(1f);
        Assert.Single(Play.enemies(scene));
        Object.Destroy(first.gameObject);
        Play.seconds(2.5f);
        Assert.Empty(Play.enemies(scene));
        Play.seconds(1f);
        Assert.IsType<Pufferfish>(Assert.Single(Play.enemies(scene)));
    }

    [Fact]
    public void StageOnesEndlessSharksWaitForTheStagesThirdSecond()
    {
        Scene scene = Play.load();
        scene.click("start");
        for (int tutorialSharks = 0; tutorialSharks < 3; Engine.Frame())
        {
            foreach (Enemy shark in Play.enemies(scene))
            {
                Object.Destroy(shark.gameObject);
                tutorialSharks++;
            }
        }

        Play.until(() => Play.enemies(scene).Length > 0, 10f);
        Assert.Single(Play.enemies(scene));
        Play.seconds(2.5f);
        Assert.Single(Play.enemies(scene));
    }

    [Fact]
    public void ClearingAStageShowsTheNextStoryWithOneMoreTool()
    {
        Scene scene = Play.load();
        Play.key(KeyCode.X);
        scene.click("start");

        Play.until(() => scene.stageController.stage == 2, 200f);

        Assert.Equal(StageController.StageState.STORY, scene.stageController.stageState);
        Assert.StartsWith("You have never been  so scared", scene.stageController.storyText.text);
        Assert.Equal(new[] { true, true, false, false, false }, scene.playerInputController.toolUIElements.Select(t => t.activeSelf));
    }

    [Fact]
    public void AnEnemyReachingHerEndsTheStageWithItsStory()
    {
        Scene scene = Play.playStage(3);

        Play.until(() => scene.stageController.stageState == StageController.StageState.DEFEAT, 60f);
        Engine.Frame();

        Assert.StartsWith("A jellyfish brushed up against her leg", scene.stageController.storyText.text);
        Assert.Equal(new[] { "restart", "newgame" }, scene.buttonsOnScreen);
        Assert.Empty(Play.enemies(scene));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void RestartKeepsTheStageAndNewGameGoesBackToTheFirst()
    {
        Scene scene = Play.playStage(4);
        Play.until(() => scene.stageController.stageState == StageController.StageState.DEFEAT, 60f);

        Assert.True(scene.click("restart"));
        Assert.Equal(4, scene.stageController.stage);
        Assert.StartsWith("You can barely keep your head above water", scene.stageController.storyText.text);
        Assert.Equal(new[] { "start" }, scene.buttonsOnScreen);

        scene.click("start");
        Play.until(() => scene.stageController.stageState == StageController.StageState.DEFEAT, 60f);
        Assert.True(scene.click("newgame"));
        Assert.Equal(1, scene.stageController.stage);
        Assert.Equal(StageController.StageState.STORY, scene.stageController.stageState);
        Assert.StartsWith("Your hot girlfriend", scene.stageController.storyText.text);
    }

    [Fact]
    public void EscapePausesTheStageAndTheMenuQuits()
    {
        Scene scene = Play.load();
        bool quit = false;
        Application.quitting += () => quit = true;
        scene.click("start");
        Play.seconds(1f);

        Play.key(KeyCode.Escape);
        Enemy shark = Assert.Single(Play.enemies(scene));
        Vector3 at = shark.transform.position;
        Play.seconds(5f);
        Assert.Equal(StageController.StageState.PAUSE, scene.stageController.stageState);
        Assert.True(scene.playerInputController.mainMenu.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(at, shark.transform.position);
        Assert.Single(Play.enemies(scene));

        Play.key(KeyCode.Escape);
        Assert.Equal(StageController.StageState.GAME, scene.stageController.stageState);
        Assert.NotEqual(at, shark.transform.position);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Assert.False(scene.click("quit"));
        Play.key(KeyCode.Escape);
        Assert.True(scene.click("quit"));
        Assert.True(quit);
    }

    [Fact]
    public void FunctionKeysJumpToAStageAndXTogglesNoDefeat()
    {
        Scene scene = Play.load();
        scene.click("start");

        Play.key(KeyCode.F3);
        Assert.Equal(3, scene.stageController.stage);
        Assert.Equal(StageController.StageState.STORY, scene.stageController.stageState);
        Assert.StartsWith("Jeering, the fishermen sail away", scene.stageController.storyText.text);
        Assert.Empty(Play.enemies(scene));

        Play.key(KeyCode.X);
        Assert.True(scene.stageController.noDefeat);
        Assert.True(scene.playerInputController.noDefeatText.activeSelf);
        Play.key(KeyCode.X);
        Assert.False(scene.stageController.noDefeat);
        Assert.False(scene.playerInputController.noDefeatText.activeSelf);
    }

    [Fact]
    public void PlusAndMinusChangeTheStoryFontSize()
    {
        Scene scene = Play.load();
        int size = scene.stageController.storyText.fontSize;

        Play.key(KeyCode.Plus);
        Play.key(KeyCode.KeypadPlus);
        Assert.Equal(size + 2, scene.stageController.storyText.fontSize);
        Play.key(KeyCode.Minus);
        Play.key(KeyCode.KeypadMinus);
        Play.key(KeyCode.Minus);
        Assert.Equal(size - 1, scene.stageController.storyText.fontSize);
    }
}
