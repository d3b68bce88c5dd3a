using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game's jobs, in the scene that the example builds as the scene file would.</summary>
public class TubeRiderTests : EngineTest
{
    [Fact]
    public void GameplayBuildsALinkedTrackBeyondEachPlatformsEnd()
    {
        Program.BuildScene();
        var pool = Program.Pool;

        Assert.Equal(4, pool.Count);
        Assert.Same(Program.Gameplay.transform, pool[0].transform.parent);
        Assert.Equal(Program.Gameplay.transform.position, pool[0].transform.position);
        for (int i = 1; i < 4; i++)
        {
            var previous = pool[i - 1];
            Assert.Same(pool[i].transform, previous.GetNextStart());
            Assert.Same(pool[i].EndpointVisual, previous.GetNextEnd());
            var direction = previous.GetEndpointUltimate() - previous.GetEndPoint();
            var gap = direction.normalized * Program.Gameplay.platDistCurve.Evaluate((i + 1) / 10f) * direction.magnitude;
            var step = pool[i].transform.position - previous.GetEndPoint() - gap;
            Assert.InRange(step.y, -1.0001f, 0.0001f);
            Assert.InRange(step.x, -2.5001f, 2.5001f);
            Assert.InRange(step.z, -2.4001f, 2.4001f);
            Assert.Equal(0, pool[i].transform.localRotation.x, 4);
            Assert.InRange(pool[i].transform.localRotation.y, -0.1737f, 0.1737f);
        }
        Assert.Equal(0.4f, Program.Gameplay.PROGRESSION.Value, 4);
    }

    [Fact]
    public void LandingSpawnsAheadAfterTheFirstAndAFullPoolRecyclesOldestFirst()
    {
        Program.BuildScene();
        var pool = Program.Pool;

        Program.Land(pool[0]);
        Assert.Equal(4, pool.Count);
        Program.Land(pool[1]);
        Assert.Equal(5, pool.Count);
        Assert.Same(pool[4].transform, pool[3].GetNextStart());
        Program.Land(pool[2]);
        Program.Land(pool[3]);
        Assert.Equal(6, pool.Count);
        Assert.Same(pool[0].transform, pool[5].GetNextStart());
        Program.Land(pool[4]);
        Assert.Same(pool[1].transform, pool[0].GetNextStart());
    }

    [Fact]
    public void PlatformScoresItsFirstLandingAndStartsTheNextRotatorOnNextPlat()
    {
        Program.BuildScene();
        var first = Program.Pool[0];
        var second = Program.Pool[1];

        Program.NextPlat.Raise();
        Engine.Step(0.1f);
        Assert.False(second.Rotator.enabled);

        Program.Land(first);
        Program.Land(first);

        Assert.Equal(10, Program.Scoring.CurrentPoints.Value);
        var vfx = Resources.FindObjectsOfTypeAll<GameObject>().Single(g => g.name == "LandingVFX(Clone)");
        Assert.Equal(Program.PlayerObject.transform.position, vfx.transform.position);
        Assert.True(first.Rotator.enabled);
        Program.NextPlat.Raise();
        Assert.False(second.Rotator.enabled);
        Engine.Step(0.1f);
        Assert.True(second.Rotator.enabled);
        Assert.False(Program.Pool[2].Rotator.enabled);

        Program.Pool.HideAll();
        Assert.False(first.Rotator.enabled);
    }

    [Fact]
    public void RestartRebuildsTheTrackWithFreshPlatformsAndResetsTheScore()
    {
        Program.BuildScene();
        var old = Program.Pool[0];
        Program.Land(old);

        Program.OnRestart.Raise();
        Engine.Step(0.1f);

        Assert.False(old);
        Assert.Equal(4, Program.Pool.Count);
        Assert.All(Enumerable.Range(0, 4), i => Assert.True(Program.Pool[i].gameObject.activeSelf));
        Assert.Equal(0, Program.Scoring.CurrentPoints.Value);
        Assert.Equal(10, Program.Scoring.HighScore.Value);
        Program.Land(Program.Pool[0]);
        Assert.Equal(4, Program.Pool.Count);
    }
}
