using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static AlienBehavior Spawn(float x)
    {
        Program.Spawner.SpawnAlien();
        var alien = AlienBehavior.Index[AlienBehavior.Index.Count - 1];
        alien.transform.position = new Vector3(x, 0, 0);
        return alien;
    }

    [Fact]
    public void AliensTurnBackAtTheBoundsWalkAndShootThePlayerTheyFace()
    {
        Program.Level();
        Program.Wait(5);
        var left = Spawn(20);
        var right = Spawn(980);
        Program.Wait(2.1f);
        Assert.Equal(UnitState.MovingRight, left.currentState);
        Assert.True(left.transform.position.x > 20);
        Assert.Equal(UnitState.MovingLeft, right.currentState);
        Assert.True(right.transform.position.x < 980);

        Program.Player.transform.position = new Vector3(left.transform.position.x + 100, 0, 0);
        Program.Wait(0.1f);
        Assert.Equal(UnitState.Shooting, left.currentState);
    }

    [Fact]
    public void AliensShootOnlyOnTheirFloorFacingThePlayerAtMostEveryFiveSecondsButAlwaysAsGhosts()
    {
        Program.Level();
        Program.Wait(5);
        var alien = Spawn(100);
        Program.Player.transform.position = new Vector3(150, 0, 0);
        Program.Wait(0.1f);
        Assert.Equal(UnitState.Standing, alien.currentState);

        Program.Player.transform.position = new Vector3(50, 0, 0);
        Program.Player.currentFloor = null;
        Program.Wait(0.1f);
        Assert.Equal(UnitState.Standing, alien.currentState);

        Program.Player.currentFloor = Program.Spawner.floor;
        Program.Wait(0.1f);
        Assert.Equal(UnitState.Shooting, alien.currentState);

        alien.currentState = UnitState.Standing;
        Program.Wait(1);
        Assert.Equal(UnitState.Standing, alien.currentState);
        Program.Wait(4.1f);
        Assert.Equal(UnitState.Shooting, alien.currentState);

        alien.currentState = UnitState.Standing;
        LevelManager.Instance.ghostmode = true;
        Program.Wait(0.1f);
        Assert.Equal(UnitState.Shooting, alien.currentState);

        Program.Player.transform.position = new Vector3(900, 0, 0);
        Program.Wait(3);
        Assert.Equal(UnitState.Standing, alien.currentState);
        Assert.Equal(100, alien.transform.position.x);
    }

    [Fact]
    public void AliensSpawnInvisibleOnlyAtADifficultyOverTwenty()
    {
        Program.Level();
        DifficultyManager.Instance.currentDifficulty = 20;
        for (var i = 0; i < 100; i++) { Assert.Equal(1, Spawn(100).GetComponent<tk2dSprite>().color.a); }

        DifficultyManager.Instance.currentDifficulty = 21;
        var invisible = 0;
        for (var i = 0; i < 100; i++) { if (Spawn(100).GetComponent<tk2dSprite>().color.a == 0) { invisible++; } }
        Assert.InRange(invisible, 30, 90);
    }

    [Fact]
    public void TheSpawnerSpawnsEverySpawnDelayUntilItDiesAndRestartsItsDelayWhenSwitchedOn()
    {
        Program.Level();
        Program.Wait(14.9f);
        Assert.Empty(AlienBehavior.Index);
        Program.Wait(0.2f);
        var alien = Assert.Single(AlienBehavior.Index).alien;
        Assert.Equal(100, alien.transform.position.x);
        Assert.Same(Program.Spawner.floor, alien.currentFloor);

        Program.Spawner.Die();
        Program.Wait(20);
        Assert.Single(AlienBehavior.Index);

        Program.Spawner.gameObject.SetActive(true);
        Program.Wait(14.9f);
        Assert.Single(AlienBehavior.Index);
        Program.Wait(0.2f);
        Assert.Equal(2, AlienBehavior.Index.Count);
    }

    [Fact]
    public void GhostModeSwapsInTheGhostAnimationsAndBack()
    {
        Program.Level();
        var animator = Spawn(100).GetComponent<tk2dSpriteAnimator>();
        Program.Wait(0.1f);
        Assert.Equal("alienStanding", animator.CurrentClip.name);
        LevelManager.Instance.ghostmode = true;
        Program.Wait(0.1f);
        Assert.Equal("ghostStanding", animator.CurrentClip.name);
        LevelManager.Instance.ghostmode = false;
        Program.Wait(0.1f);
        Assert.Equal("alienStanding", animator.CurrentClip.name);
    }

    [Fact]
    public void ARewindTakesUnitsBackAndDestroysThoseSpawnedInsideItsSpan()
    {
        Program.Level();
        LevelManager.Instance.alienPrefab.AddComponent<AudioSource>();
        Program.Rewind.RewindDuration = 3;
        Program.Rewind.TimeToDestroyObj = 1;
        var walker = Spawn(20);
        Program.Wait(0.1f);
        Program.Rewind.TimeToDestroyObj = 0;
        Program.Wait(2.4f);
        Assert.True(walker.transform.position.x > 50);
        Spawn(100);
        Program.Wait(0.5f);

        Program.Rewind.StartRewind();
        Assert.Equal(-1, walker.audio.pitch);
        Program.Wait(0.6f);
        Assert.False(RewindManager.RewindStarted);
        Assert.Equal(20, walker.transform.position.x);
        Assert.Equal(walker, Assert.Single(AlienBehavior.Index));
        Assert.Equal(1, walker.audio.pitch);
    }

    [Fact]
    public void AFreezeStopsRecordingAndSoundUntilItEnds()
    {
        Program.Level();
        LevelManager.Instance.alienPrefab.AddComponent<AudioSource>();
        var alien = Spawn(100);
        Program.Wait(0.1f);
        Program.Rewind.Freeze(true);
        Assert.Equal(0, alien.audio.pitch);
        alien.transform.position = new Vector3(250, 0, 0);
        Program.Wait(1);
        Assert.Equal(100, alien.GetComponent<RewindUnit>().RewData[99].ThisPos.x);

        Program.Rewind.Freeze(false);
        Assert.Equal(1, alien.audio.pitch);
        Program.Wait(0.2f);
        Assert.Equal(250, alien.GetComponent<RewindUnit>().RewData[99].ThisPos.x);
    }

    [Fact]
    public void TheScoreRollsToItsTarget()
    {
        Program.Level();
        Program.ScoreBoard.targetScore = 100;
        Program.Wait(1);
        Assert.InRange(Program.ScoreBoard.Shown, 40, 60);
        Program.Wait(1.1f);
        Assert.Equal(100, Program.ScoreBoard.Shown);
    }

    [Fact]
    public void TheBackKeyMenusAndTheHoldButton()
    {
        Program.Level();
        Program.Run("press down");
        Assert.True(Program.Hold.active);
        Program.Run("press up");
        Assert.False(Program.Hold.active);

        var levelExit = (AndroidMenuExit)Program.Exit;
        Program.Run("escape");
        Assert.True(Program.AbortMenu.activeSelf);
        Program.Run("no");
        Assert.False(Program.AbortMenu.activeSelf);
        Program.Run("yes");
        Assert.Equal("Menu", Application.loadedLevelName);

        Assert.IsType<AndroidMenuMainExit>(Program.Exit);
        Program.Run("escape");
        Assert.True(Program.AbortMenu.activeSelf);
        Program.Run("no");
        Assert.False(Program.AbortMenu.activeSelf);

        levelExit.YesButton();
        Assert.True(Application.quitting);
    }
}
