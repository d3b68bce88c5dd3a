/*
 * Tests for the tube-riding game that Program.BuildScene assembles, reached through Program's
 * static pool, Gameplay, scoring, player and events. They cover how each new platform is placed
 * and linked after the previous one, how landings spawn or recycle platforms, scoring and the
 * rotator chain driven by NextPlat, and the restart that rebuilds the track.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game's jobs, in the scene that the example builds as its scene file would.
public class TubeRiderTests : EngineTest
{
	[Fact]
	public void GameplayBuildsALinkedTrackBeyondEachPlatformsEnd()
	{
		Program.BuildScene();
		var pool = Program.Pool;
		// Four platforms start under Gameplay, the first one at its position.
		Assert.Equal((4, Program.Gameplay.transform, Program.Gameplay.transform.position), (pool.Count, pool[0].transform.parent, pool[0].transform.position));
		for (int i = 1; i < 4; i++)
		{
			var previous = pool[i - 1];
			// Each platform's next start and end point at the following platform and at that
			// platform's endpoint visual.
			Assert.Equal((pool[i].transform, pool[i].EndpointVisual), (previous.GetNextStart(), previous.GetNextEnd()));
			var direction = previous.GetEndpointUltimate() - previous.GetEndPoint();
			var gap = direction.normalized * Program.Gameplay.platDistCurve.Evaluate((i + 1) / 10f) * direction.magnitude;
			var step = pool[i].transform.position - previous.GetEndPoint() - gap;
			// After removing the gap, which is the end direction scaled by platDistCurve at
			// (i+1)/10, the leftover jitter stays within y -1 to 0, x ±2.5 and z ±2.4.
			Assert.True(step.y >= -1.0001f && step.y <= 0.0001f && System.Math.Abs(step.x) <= 2.5001f && System.Math.Abs(step.z) <= 2.4001f);
			var yaw = pool[i].transform.localRotation;
			// Only a yaw is applied, and |y| of at most about sin(10°) keeps it within ±20
			// degrees.
			Assert.True(yaw.x == 0 && yaw.z == 0 && System.Math.Abs(yaw.y) <= 0.1737f);
		}
		// This matches the 4/10 at which the last gap's curve was read.
		Assert.Equal(0.4f, Program.Gameplay.PROGRESSION.Value, 4);
	}

	[Fact]
	public void LandingSpawnsAheadAfterTheFirstAndAFullPoolRecyclesOldestFirst()
	{
		Program.BuildScene();
		var pool = Program.Pool;
		Program.Land(pool[0]);
		Assert.Equal(4, pool.Count);
		// The first landing spawns nothing, and each later landing adds a platform linked from the
		// newest one.
		Program.Land(pool[1]);
		Assert.Equal(5, pool.Count);
		Assert.Same(pool[4].transform, pool[3].GetNextStart());
		Program.Land(pool[2]);
		Program.Land(pool[3]);
		Assert.Equal(6, pool.Count);
		// The pool stops at six, after which the oldest platform is recycled to become the next
		// one in the chain.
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
		// A second landing on the same platform does not score again. The first landing gives 10
		// points, spawns LandingVFX at the player and starts that platform's rotator.
		Assert.Equal((10, Program.PlayerObject.transform.position, true), (Program.Scoring.CurrentPoints.Value, Named("LandingVFX(Clone)").Single().transform.position, first.Rotator.enabled));
		Program.NextPlat.Raise();
		Assert.False(second.Rotator.enabled);
		Engine.Step(0.1f);
		// NextPlat starts the following rotator only after a step, and raising it before any
		// landing started nothing.
		Assert.True(second.Rotator.enabled && !Program.Pool[2].Rotator.enabled);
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
		// Restart destroys the old platforms, builds four new ones and resets points, but keeps
		// the high score of 10.
		Assert.Equal((false, 4, 0, 10), ((bool)old, Program.Pool.Count, Program.Scoring.CurrentPoints.Value, Program.Scoring.HighScore.Value));
		Assert.All(Enumerable.Range(0, 4), i => Assert.True(Program.Pool[i].gameObject.activeSelf));
		Program.Land(Program.Pool[0]);
		Assert.Equal(4, Program.Pool.Count);
	}
}
