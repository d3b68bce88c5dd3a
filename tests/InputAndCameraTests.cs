/*
 * Tests for mouse, axis and camera-driven components, run against a simulated engine whose mouse,
 * button, axis and key state the tests set directly on Input before stepping time with
 * Engine.Step. Each test builds its component with Make, sets its fields in the callback, drives
 * input across one or more steps and then checks the resulting transform, raised events or raycast
 * hits. The MainCamera helper gives screen-to-world conversions a camera to work from, and Drag
 * turns a press, a hold and a release into the frame sequence the swipe detector sees.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputAndCameraTests : EngineTest
{
	/// <summary>
	/// Tags the new camera as MainCamera, and every test that converts between screen and world
	/// points creates one first.
	/// </summary>
	static Camera MainCamera()
	{
		return new GameObject { tag = "MainCamera" }.AddComponent<Camera>();
	}

	/// <summary>
	/// The button is held for the first 0.1 s step plus the extra seconds, then released at the end
	/// point with one more step so the release lands in its own frame; with seconds 0 the hold
	/// lasts 0.1 s.
	/// </summary>
	static void Drag(Vector3 from, Vector3 to, float seconds)
	{
		Input.mousePosition = from;
		Input.SetMouseButton(true);
		Engine.Step(0.1f);
		Engine.Step(seconds);
		Input.mousePosition = to;
		Input.SetMouseButton(false);
		Engine.Step(0.1f);
	}

	[Fact]
	public void SwipesRaiseTheEventOfTheirDirection()
	{
		var swipe = Make<SwipeDetector>(s =>
		{
			s.MaxAngleDiff.Value = 30; s.MinDist.Value = 50; s.MinSpeed.Value = 100;
			s.SwipeUpEvent = Event("Up"); s.SwipeDownEvent = Event("Down"); s.SwipeLeftEvent = Event("Left"); s.SwipeRightEvent = Event("Right");
		});
		var heard = Heard(swipe.SwipeRightEvent, swipe.SwipeLeftEvent, swipe.SwipeUpEvent, swipe.SwipeDownEvent);
		var middle = new Vector3(500, 500, 0);
		// Each drag covers 200 px in 0.1 s, or 2000 px/s, well above MinSpeed 100. The first ends
		// about 5.7 degrees off the right axis, inside MaxAngleDiff 30, so it still counts as
		// Right. The last moves only 20 px, under MinDist 50, and raises nothing.
		foreach (var to in new[] { new Vector3(700, 520, 0), new Vector3(300, 500, 0), new Vector3(500, 700, 0), new Vector3(500, 300, 0), new Vector3(520, 500, 0) })
		{
			Drag(middle, to, 0);
		}
		// This 200 px drag takes about 5.1 s, roughly 39 px/s, which is below MinSpeed, so no
		// fifth event is heard.
		Drag(middle, new Vector3(700, 500, 0), 5);
		Assert.Equal(new[] { "Right", "Left", "Up", "Down" }, heard);
	}

	[Fact]
	public void FollowMouseMovesHalfWayToTheMouseWhileHeld()
	{
		var camera = MainCamera();
		// The mover starts at z 5, and after two held steps it sits at half the world target's x
		// and y with z 0.
		var mover = Make<FollowMouse>(m => { m.playableAreaBuffer.Value = 100; m.transform.position = new Vector3(0, 0, 5); });
		Input.mousePosition = new Vector3(1440, 810, 0);
		Input.SetMouseButton(true);
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		var target = camera.ScreenToWorldPoint(Input.mousePosition);
		Assert.Equal(new Vector3(target.x / 2, target.y / 2, 0), mover.transform.position);
		mover.Coordinates = CoordinateType.Screen;
		// In screen mode the mouse at (1900, 20) lands at (1820, 100). With the 1920-wide screen
		// whose centre is 960 elsewhere, that is 100 px inside the right and bottom edges,
		// matching playableAreaBuffer.
		mover.transform.position = Input.mousePosition = new Vector3(1900, 20, 0);
		Engine.Step(0.1f);
		Input.SetMouseButton(false);
		Assert.Equal(new Vector3(1820, 100, 0), mover.transform.position);
	}

	/// <summary>
	/// For a rotation only about z, the quaternion's z equals sin(angle/2), so twice its arcsine
	/// gives the angle back in degrees. This does not hold for rotations about other axes.
	/// </summary>
	static float Turned(Transform transform)
	{
		return System.MathF.Asin(transform.localRotation.z) * 2 * Mathf.Rad2Deg;
	}

	[Fact]
	public void RotateWithAxisTurnsWithinTheConstraintAndWaitsForItsKey()
	{
		// Sensitivity 100 at axis 1 turns 10 degrees per 0.1 s step. The second step would reach
		// 20 but is held at MaxConstraint 15, and 0.4 s at -1 would reach -25 but stops at -15.
		var rotator = Make<RotateWithAxis>(r => { r.Axis = new Vector3(0, 0, 1); r.Space = Space.Self; r.Sensitivity.Value = 100; r.MaxConstraint.Value = 15; r.AxisName.Value = "Tilt"; });
		Input.SetAxis("Tilt", 1);
		Engine.Step(0.1f);
		Assert.Equal(10, Turned(rotator.transform), 3);
		Engine.Step(0.1f);
		Assert.Equal(15, Turned(rotator.transform), 3);
		Input.SetAxis("Tilt", -1);
		Engine.Step(0.4f);
		Assert.Equal(-15, Turned(rotator.transform), 3);
		rotator.Requirement = KeyCode.Space;
		Input.SetAxis("Tilt", 1);
		Input.SetKey(KeyCode.Space, true);
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Input.SetKey(KeyCode.Space, false);
		Engine.Step(0.1f);
		Input.SetAxis("Tilt", 0);
		// Across the three steps after Requirement is set, only one step's worth of turning
		// appears, -15 + 10 = -5, even though Space is held for two of them.
		Assert.Equal(-5, Turned(rotator.transform), 3);
	}

	[Fact]
	public void RotateSpinsFollowEditLooksAndFollowVelocityKeepsItsOffset()
	{
		var spinner = Make<Rotate>(r => r.angularVelocity = new Vector3(0, 0, 90));
		var looker = Make<FOLLOWEDIT>(f => f.TARGET = spinner.transform);
		looker.transform.position = new Vector3(0, 0, -10);
		var body = new GameObject().AddComponent<Rigidbody>();
		body.velocity = new Vector3(1, 0, 0);
		var follower = Make<FollowVelocity>(f => { f.Target = body; f.transform.position = new Vector3(0, 2, 0); });
		spinner.transform.position = new Vector3(10, 0, 0);
		// In 0.5 s the spin at 90 degrees per second gives 45 degrees. The looker at (0, 0, -10)
		// faces (10, 0, 0), a 45 degree yaw with quaternion y = sin(pi/8). The follower moves 1
		// unit/s × 0.5 s along x and keeps its y of 2.
		Engine.Step(0.5f);

		Assert.Equal(45, Turned(spinner.transform), 3);
		Assert.Equal(System.MathF.Sin(System.MathF.PI / 8), looker.transform.rotation.y, 4);
		Assert.Equal(new Vector3(0.5f, 2, 0), follower.transform.position);
	}

	[Fact]
	public void FollowTargetTrailsTheTargetAlongItsLineAndRaisesNextPlatOnce()
	{
		var target = new GameObject().transform;
		var follow = Make<FollowTarget>(f =>
		{
			// The ResetPosition is added before the first step, so it is on the object when the
			// follower is set up, and it restores the (4, 0, 0) start later on.
			f.gameObject.AddComponent<ResetPosition>().AffectPosition.Value = true; f.Target = target; f.DefaultStart = new GameObject().transform;
			f.DefaultEnd = new GameObject().transform; f.DefaultEnd.position = new Vector3(0, 0, 10); f.TransitionLerp.Value = 0.5f;
			f.PositionOffset = new Vector2(0, 2); f.NEXTPLAT = Event("Next"); f.transform.position = new Vector3(4, 0, 0);
		});
		var heard = Heard(follow.NEXTPLAT);
		target.position = new Vector3(3, 0, 5);
		Engine.Step(0.1f);
		// The target is taken onto the z line from the origin to (0, 0, 10) at (0, 0, 5), and the
		// offset (0, 2) is added to give (0, 2, 5). Lerp 0.5 from (4, 0, 0) then gives (2, 1,
		// 2.5); the target's x of 3 plays no part.
		Assert.Equal(new Vector3(2, 1, 2.5f), follow.transform.position);
		target.position = new Vector3(0, 0, 11);
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		// Running past the end at z 10 raises NEXTPLAT once, though two steps are taken beyond it.
		Assert.Single(heard);
		follow.Curve = new AnimationCurve(new Keyframe(0, 0.5f));
		follow.NextStartOfLine = follow.DefaultStart;
		follow.NextEndOfLine = target;
		target.position = new Vector3(4, 0, 0);
		follow.TransitionLerp.Value = 1;
		Engine.Step(0.1f);
		Assert.Equal(new Vector3(2, 2, 2), follow.transform.position);
		follow.GetComponent<ResetPosition>().Reset();
		Assert.Equal(new Vector3(4, 0, 0), follow.transform.position);
	}

	[Fact]
	public void ResetPositionRestoresWhatItAffects()
	{
		// Initialize records position (1, 2, 3) and the identity rotation. With only
		// AffectPosition set, Reset restores the position, zeroes both velocities and makes the
		// body kinematic again, but keeps the turned rotation.
		var reset = Make<ResetPosition>(r => { r.Rigidbody = r.gameObject.AddComponent<Rigidbody>(); r.Rigidbody.isKinematic = true; r.AffectPosition.Value = true; r.transform.position = new Vector3(1, 2, 3); });
		reset.Initialize();
		var turned = Quaternion.Euler(0, 90, 0);
		reset.transform.position = new Vector3(5, 5, 5);
		reset.transform.rotation = turned;
		reset.Rigidbody.velocity = reset.Rigidbody.angularVelocity = new Vector3(1, 0, 0);
		reset.Rigidbody.isKinematic = false;
		reset.Reset();
		Assert.Equal((new Vector3(1, 2, 3), turned, Vector3.zero, true), (reset.transform.position, reset.transform.rotation, reset.Rigidbody.velocity + reset.Rigidbody.angularVelocity, reset.Rigidbody.isKinematic));
		reset.AffectRotation.Value = true;
		reset.Reset();
		Assert.Equal(Quaternion.identity, reset.transform.rotation);
	}

	[Fact]
	public void CoordsConvertBetweenScreenAndWorld()
	{
		// The camera sits at (1, 1, -10), so screen centre (960, 540) maps to world x and y of 1,
		// 1. A screen z of 2 or 3 becomes that distance in front of the camera, which is -8 or -7.
		var camera = MainCamera();
		camera.transform.position = new Vector3(1, 1, -10);
		Input.mousePosition = new Vector3(1440, 810, 0);
		var mover = Make<CoordinateMover>(m => m.transform.position = new Vector3(960, 540, 2));
		Engine.Step(0.1f);
		Assert.Equal(new Vector3(1, 1, -8), mover.transform.position);
		Assert.Equal(Input.mousePosition, Coords.GetMousePosition(CoordinateType.Screen));
		Assert.Equal(camera.ScreenToWorldPoint(Input.mousePosition), Coords.GetMousePosition(CoordinateType.World));
		Assert.Equal(new Vector3(960, 540, 0), new Vector3(1, 1, 0).Convert(CoordinateType.Screen));
		Assert.Equal(new Vector3(1, 1, -7), new Vector3(960, 540, 3).Convert(CoordinateType.World));
	}

	[Fact]
	public void MouseRaycastsFindTheColliderUnderTheMouse()
	{
		// The default unit box centred at z 10 has its near face at 9.5. The centre mouse ray hits
		// it, the corner ray at (0, 0) misses, and so OnNewHit fires once.
		MainCamera();
		var box = new GameObject().AddComponent<BoxCollider>();
		box.transform.position = new Vector3(0, 0, 10);
		var raycaster = Make<CameraPhysicsRaycastEvent>();
		var points = new List<Vector3>();
		raycaster.OnNewHit.AddListener(points.Add);
		Input.mousePosition = new Vector3(960, 540, 0);
		var hit = CameraRaycast.GetMouseHit();
		raycaster.Trigger();
		Input.mousePosition = Vector3.zero;
		raycaster.Trigger();
		Assert.Equal((box, new Vector3(0, 0, 9.5f)), (hit.collider, hit.point));
		Assert.Equal(new[] { new Vector3(0, 0, 9.5f) }, points);
	}
}
