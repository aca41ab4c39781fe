using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests
{
    static PlayerInputController input => PlayerInputController.instance;

    [Fact]
    public void TheMouseAxesMoveTheCursorBySensitivityWithinTheScreen()
    {
        Play.playStage(1);
        Vector3 start = input.cursor.transform.position;

        Input.SetAxes(10f, -5f);
        Engine.Frame();
        Assert.Equal(start.x + 70f, input.cursor.transform.position.x, 3);
        Assert.Equal(start.y - 35f, input.cursor.transform.position.y, 3);

        Play.move(-300f, 300f, 5);
        Assert.Equal(new Vector3(0f, Screen.height, 0f), input.cursor.transform.position);
        Assert.Equal(-20f / 3f, input.mousePosition.x, 3);
        Assert.Equal(5f, input.mousePosition.y, 3);
    }

    [Fact]
    public void NumberKeysPickAToolOfTheStagesReach()
    {
        Scene scene = Play.playStage(2);
        Play.key(KeyCode.Alpha1);

        Play.key(KeyCode.Alpha2);
        Assert.Equal(ToolType.BASEBALL, input.currentTool);
        Assert.Equal(new Color(0.4f, 1f, 0.4f), input.toolUIElementImages[1].color);
        Assert.Equal(Color.white, input.toolUIElementImages[0].color);
        Assert.Equal("BASEBALL", input.cursor.GetComponent<Image>().sprite.name);

        Play.key(KeyCode.Alpha3);
        Assert.Equal(ToolType.BASEBALL, input.currentTool);
    }

    [Fact]
    public void AHandSlapOnTheSnoutSendsASharkBackOffTheScreen()
    {
        Play.playStage(1);
        Shark shark = Play.place<Shark>(EnemyType.SHARK, new Vector3(3f, 1f));
        Play.pointAt(shark.snootCollider.bounds.center);

        Assert.Contains("sound: slap at volume 1", Play.output(() => Play.button(true)));
        Play.button(false);
        float distance = shark.transform.position.magnitude;
        Play.seconds(0.2f);
        Assert.True(shark.transform.position.magnitude > distance);
        Play.until(() => shark == null, 1f);
    }

    [Fact]
    public void AHandOnAPufferfishOrAJellyfishStingsAndStopsTheTools()
    {
        foreach ((EnemyType type, float seconds) in new[] { (EnemyType.PUFFERFISH, 1f), (EnemyType.JELLYFISH, 1.5f) })
        {
            Play.playStage(1);
            Enemy enemy = Play.place<Enemy>(type, new Vector3(3f, 1f));
            Play.pointAt(enemy.transform.position);
            Play.button(true);

            Assert.False(input.toolIsEnabled);
            Assert.False(input.cursor.activeSelf);
            Play.until(() => input.cursor.activeSelf, 0.1f);
            Play.seconds(seconds - 0.2f);
            Assert.False(input.toolIsEnabled);
            Play.seconds(0.2f);
            Assert.True(input.toolIsEnabled);
            Assert.True(input.cursor.activeSelf);
        }
    }

    [Fact]
    public void AFullSpeedBatKnocksAPufferfishOutAndStunsAShark()
    {
        Play.playStage(2);
        Pufferfish pufferfish = Play.place<Pufferfish>(EnemyType.PUFFERFISH, new Vector3(-1f, 3f));
        Shark shark = Play.place<Shark>(EnemyType.SHARK, new Vector3(-1f, -3f));

        Play.pointAt(pufferfish.transform.position - new Vector3(1f, 0f));
        Play.button(true);
        Play.move(42f, 0f, 3);
        Play.button(false);
        Play.until(() => pufferfish == null, 1f);

        Play.pointAt(shark.transform.position - new Vector3(1f, 0f));
        Play.button(true);
        Play.move(42f, 0f, 3);
        Play.button(false);
        Vector3 stunnedAt = shark.transform.position;
        Assert.True(shark.stun.activeSelf);
        Play.seconds(1.5f);
        Assert.Equal(stunnedAt, shark.transform.position);
        Play.seconds(1f);
        Assert.False(shark.stun.activeSelf);
        Assert.NotEqual(stunnedAt, shark.transform.position);
    }

    [Fact]
    public void ABatBouncesOffAJellyfishAndDetonatesAMine()
    {
        Scene scene = Play.playStage(4);
        Play.key(KeyCode.Alpha2);
        Jellyfish jellyfish = Play.place<Jellyfish>(EnemyType.JELLYFISH, new Vector3(-1f, 3f));
        Play.pointAt(jellyfish.transform.position - new Vector3(1f, 0f));
        Play.button(true);
        Play.move(42f, 0f, 3);
        Play.button(false);
        float hitX = input.cursor.transform.position.x;
        Assert.False(input.toolIsEnabled);
        Play.seconds(1f);
        Assert.True(input.cursor.transform.position.x < hitX - 20f);

        Play.until(() => input.toolIsEnabled, 1f);
        Mine mine = Play.place<Mine>(EnemyType.MINE, new Vector3(3f, -3f));
        Play.pointAt(mine.transform.position - new Vector3(1f, 0f));
        Play.button(true);
        Play.move(42f, 0f, 3);

        Assert.Equal(StageController.StageState.DEFEAT, scene.stageController.stageState);
        Assert.StartsWith("In the heat of the moment, you swung your bat straight at a floating mine!", scene.stageController.storyText.text);
    }

    [Fact]
    public void TongsDragAPufferfishAndThrowAJellyfishAway()
    {
        Play.playStage(3);
        Pufferfish pufferfish = Play.place<Pufferfish>(EnemyType.PUFFERFISH, new Vector3(-3f, 2f));
        Play.pointAt(pufferfish.transform.position);
        Play.button(true);
        Vector3 offset = pufferfish.transform.position - (Vector3)input.mousePosition;
        float cursorX = input.cursor.transform.position.x;
        Play.move(-10f, 0f, 30);
        Assert.Equal(cursorX - 90f, input.cursor.transform.position.x, 1);
        Assert.True(Vector3.Distance(offset, pufferfish.transform.position - (Vector3)input.mousePosition) < 0.001f);
        Play.button(false);

        Jellyfish jellyfish = Play.place<Jellyfish>(EnemyType.JELLYFISH, new Vector3(3f, 2f));
        Play.pointAt(jellyfish.transform.position);
        Play.button(true);
        Play.move(0f, -42f, 3);
        Play.button(false);
        Play.until(() => jellyfish == null, 1f);
    }

    [Fact]
    public void ASharkBitesTheTongsAndTheKitByTheSnoutUntilLetGo()
    {
        foreach (KeyCode tool in new[] { KeyCode.Alpha3, KeyCode.Alpha4 })
        {
            Play.playStage(4);
            Play.key(tool);
            Shark shark = Play.place<Shark>(EnemyType.SHARK, new Vector3(3f, 1f));
            Play.pointAt(shark.snootCollider.bounds.center);
            Play.button(true);
            Vector3 cursor = input.cursor.transform.position;
            Play.move(20f, 20f, 30);

            Assert.False(input.toolIsEnabled);
            Assert.Equal(cursor, input.cursor.transform.position);
            Play.button(false);
            Assert.True(input.toolIsEnabled);
            Play.move(20f, 20f);
            Assert.NotEqual(cursor, input.cursor.transform.position);
        }
    }

    [Fact]
    public void TheDefuseKitHeldOnAMineForASecondSinksIt()
    {
        Play.playStage(4);
        Mine mine = Play.place<Mine>(EnemyType.MINE, new Vector3(3f, 2f));
        Play.pointAt(mine.transform.position);
        Play.button(true);
        for (int frame = 0; frame < 30; frame++)
        {
            Play.pointAt(mine.transform.position);
        }
        Assert.True(mine.progressBar.parent.gameObject.activeSelf);
        Assert.Equal(0.5f, mine.progressBar.localScale.x, 1);
        for (int frame = 0; frame < 32; frame++)
        {
            Play.pointAt(mine.transform.position);
        }
        Play.button(false);

        Assert.False(mine.progressBar.parent.gameObject.activeSelf);
        Play.seconds(1f);
        Assert.True(mine.GetComponent<SpriteRenderer>().color.a < 0.6f);
        Play.until(() => mine == null, 1.1f);
    }

    [Theory]
    [InlineData(ToolType.HAND, "GAY END")]
    [InlineData(ToolType.BASEBALL, "BAD END")]
    [InlineData(ToolType.TONGS, "NEUTRAL END")]
    [InlineData(ToolType.DEFUSE, "??? END")]
    [InlineData(ToolType.KNIFE, "HORRIBLE END")]
    public void AnyToolOnTheLifeguardEndsTheGame(ToolType tool, string ending)
    {
        Scene scene = Play.playStage(5);
        Play.key(KeyCode.Alpha1 + (int)tool);
        Lifeguard lifeguard = Play.place<Lifeguard>(EnemyType.LIFEGUARD, new Vector3(3f, 1f));
        Play.pointAt(lifeguard.transform.position);
        Play.button(true);

        Assert.Equal(StageController.StageState.DEFEAT, scene.stageController.stageState);
        Assert.Contains(ending, scene.stageController.storyText.text);
    }

    [Fact]
    public void ALifeguardReachingHerIsTheGoodEnding()
    {
        Scene scene = Play.playStage(5);

        Play.until(() => scene.stageController.stageState == StageController.StageState.DEFEAT, 10f);

        Assert.Contains("GOOD ENDING", scene.stageController.storyText.text);
    }

    [Fact]
    public void AClickOnOpenWaterSplashesAndOnAnEnemyDoesNot()
    {
        Play.playStage(1);
        Enemy shark = Play.place<Enemy>(EnemyType.SHARK, new Vector3(3f, 1f));
        Play.pointAt(new Vector3(-3f, -2f));
        PlayerPreferences.soundVolume = 0.5f;
        try
        {
            Assert.Contains("sound: splash at volume 0.5", Play.output(() => Play.button(true)));
            Play.button(false);
            Play.pointAt(shark.transform.position);
            Assert.DoesNotContain("splash", Play.output(() => Play.button(true)));
        }
        finally
        {
            PlayerPreferences.soundVolume = 1f;
        }
    }
}
