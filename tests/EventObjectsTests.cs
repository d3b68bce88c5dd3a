/*
 * Drives each event-driven component through the shared engine: each test builds one with Make,
 * then raises its events, sends it messages, sets input or steps the engine, and checks the effect
 * on objects, scenes, textures or the Facebook SDK counters.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EventObjectsTests : EngineTest
{
	[Fact]
	public void EventOnStartRaisesItsEventAtStart()
	{
		var heard = Heard(Make<EventOnStart>(e => e.Event = Event("Started")).Event);
		// Nothing is heard until a step, so the event comes from the first step and not from Make.
		Engine.Step(0.1f);
		Assert.Equal(new[] { "Started" }, heard);
	}

	[Fact]
	public void EnableOnEventCallSetsEveryEntry()
	{
		var entries = new[] { new GameObject(), new GameObject() };
		var enabler = Make<EnableOnEventCall>(e => { e.TriggerEvent = Event(); e.AffectedObjects = entries; });
		enabler.TriggerEvent.Raise();
		// With SetActive left at its default, a raise deactivates every entry, and setting it to
		// true makes the next raise activate them all.
		Assert.False(entries[0].activeSelf || entries[1].activeSelf);
		enabler.SetActive.Value = true;
		enabler.TriggerEvent.Raise();
		Assert.True(entries[0].activeSelf && entries[1].activeSelf);
	}

	[Fact]
	public void DieOnEventLeavesItsVfxWhereItDies()
	{
		var dying = Make<DieOnEvent>(d => { d.DeathEvent = Event(); d.VFXOnDeath = Prefab("Fx"); d.transform.position = new Vector3(1, 2, 3); });
		dying.DeathEvent.Raise();
		Engine.Step(0);
		// The destroyed component compares as false through Object's bool conversion, and the
		// clone takes the position the dying object had.
		Assert.False(dying);
		Assert.Equal(new Vector3(1, 2, 3), Named("Fx(Clone)")[0].transform.position);
	}

	[Fact]
	public void DieAfterDelayDiesDelaySecondsAfterStart()
	{
		var dying = Make<DieAfterDelay>(d => { d.Delay.Value = 1; d.FXOnDeath = Prefab("Fx"); });
		var bare = Make<DieAfterDelay>(d => d.Delay.Value = 1);
		Engine.Step(0.1f);
		// Both start on the first step, so these are 0.8 s and then 1.1 s past it: below the 1 s
		// delay both live, above it both die, but only the one with an FX prefab leaves a clone.
		Engine.Step(0.8f);
		Assert.True(dying);
		Engine.Step(0.3f);
		Assert.False(dying || bare);
		Assert.Single(Named("Fx(Clone)"));
	}

	[Fact]
	public void SpawnerPutsOneOfEachInsideItsBox()
	{
		var spawner = Make<Spawner>(s =>
		{
			s.ObjectsToSpawn = new[] { Prefab("Fx") }; s.SpawnEvent = Event(); s.IsParent = true; s.transform.position = new Vector3(10, 0, 0);
			// A scale of (4, 2, 2) gives half extents of 2, 1 and 1, which are the bounds checked
			// on the offset below.
			s.transform.localScale = new Vector3(4, 2, 2);
		});
		spawner.SpawnEvent.Raise();
		var offset = spawner.transform.GetChild(0).position - spawner.transform.position;
		Assert.True(offset.x >= -2 && offset.x <= 2 && offset.y >= -1 && offset.y <= 1 && offset.z >= -1 && offset.z <= 1);
		// With IsParent off, the second clone is left outside the spawner, so it has one child
		// while there are two clones.
		spawner.IsParent = false;
		spawner.Spawn();
		Assert.Equal((1, 2), (spawner.transform.childCount, Named("Fx(Clone)").Count));
	}

	[Fact]
	public void ImpulseEventFreesTheBodyAndPushesIt()
	{
		var listener = Make<ImpulseEventListener>(l => { l.EnableMoveEvent = Event(); l.Rigidbody = l.gameObject.AddComponent<Rigidbody>(); l.Rigidbody.isKinematic = true; l.Rigidbody.mass = 2; l.Impulse = new Vector3(0, 4, 0); });
		listener.EnableMoveEvent.Raise();
		// The impulse (0, 4, 0) divided by mass 2 gives velocity (0, 2, 0), and the body is no
		// longer kinematic.
		Assert.Equal((false, new Vector3(0, 2, 0)), (listener.Rigidbody.isKinematic, listener.Rigidbody.velocity));
	}

	[Fact]
	public void TriggersAndCollisionsRaiseTheirEventsForTheFilteredTag()
	{
		var trigger = Make<GameEventOnTrigger>(t => { t.Filter.Value = "Player"; t.EnterEvent = Event("Enter"); t.ExitEvent = Event("Exit"); });
		var collider = Make<GameEventOnCollision>(c => { c.Filter.Value = "Player"; c.CollideEvent = Event("Collide"); });
		var heard = Heard(trigger.EnterEvent, trigger.ExitEvent, collider.CollideEvent);
		var other = new GameObject().AddComponent<BoxCollider>();
		// Untagged, neither the enter nor the collision passes the Player filter, so the first
		// event heard comes after the tag is set.
		trigger.SendMessage("OnTriggerEnter", other);
		collider.SendMessage("OnCollisionEnter", new Collision(other.gameObject));
		other.tag = "Player";
		trigger.SendMessage("OnTriggerEnter", other);
		trigger.SendMessage("OnTriggerExit", other);
		collider.SendMessage("OnCollisionEnter", new Collision(other.gameObject));
		// An empty filter still lets the Player-tagged object collide, and a null ExitEvent makes
		// the exit raise nothing, so the list ends with a second Collide.
		trigger.Filter.Value = collider.Filter.Value = "";
		trigger.ExitEvent = null;
		trigger.SendMessage("OnTriggerExit", other);
		collider.SendMessage("OnCollisionEnter", new Collision(other.gameObject));
		Assert.Equal(new[] { "Enter", "Exit", "Collide", "Collide" }, heard);
	}

	[Fact]
	public void KeyCodeListenerRaisesOnDownAndOnUp()
	{
		var down = Event("Down");
		var up = Event("Up");
		var heard = Heard(down, up);
		Make<KeyCodeListener>(k => k.Events = new List<KeyCodeListener.KeyCodeEvent>
		{
			new KeyCodeListener.KeyCodeEvent { key = KeyCode.Space, OnDown = down, OnUp = up },
			new KeyCodeListener.KeyCodeEvent { key = KeyCode.A }
		});
		// Each change of key state is followed by two steps, and Down and Up are heard once each,
		// so held or released keys raise nothing on the second step; the A entry without events
		// raises nothing.
		foreach (bool pressed in new[] { true, false })
		{
			Input.SetKey(KeyCode.Space, pressed);
			Input.SetKey(KeyCode.A, pressed);
			Engine.Step(0.1f);
			Engine.Step(0.1f);
		}
		Assert.Equal(new[] { "Down", "Up" }, heard);
	}

	[Fact]
	public void SceneLoaderLoadsAdditivelyThenUnloads()
	{
		SceneManager.LoadScene("Menu");
		var loader = Make<SceneLoader>(l =>
		{
			l.Trigger = Event(); l.ScenesToLoad = new[] { new SceneField { sceneString = "Level" }, new SceneField { sceneString = "Hud" } };
			l.ScenesToUnload = new[] { new SceneField { sceneString = "Menu" } };
		});
		loader.Trigger.Raise();
		// Menu was loaded first; the loader adds Level and Hud and then unloads Menu, leaving only
		// the two new scenes in load order.
		Assert.Equal(new[] { "Level", "Hud" }, SceneManager.LoadedScenes);
	}

	[Fact]
	public void CaptureCameraCopiesTheNextRenderOnce()
	{
		var red = new Color(1, 0, 0);
		var capture = Make<CaptureCamera>(c => { c.gameObject.AddComponent<Camera>().backgroundColor = red; c.CaptureScreenEvent = Event(); c.texture = new Texture2D(2, 2); c.renderTexture = new RenderTexture(2, 2); });
		capture.CaptureScreenEvent.Raise();
		Engine.Step(0.1f);
		// After the capture step the camera has no target texture and no render texture is active.
		Assert.Null(capture.CaptureCam.targetTexture ?? RenderTexture.active);
		Assert.Equal(red, capture.texture.GetPixel(1, 1));
		capture.CaptureCam.backgroundColor = new Color(0, 1, 0);
		Engine.Step(0.1f);
		// The green render is not copied, as the texture still holds red, so only the render after
		// the event is captured.
		Assert.Equal(red, capture.texture.GetPixel(0, 1));
	}

	[Fact]
	public void ShatterShowsTheDetachedShardsWhichDieLater()
	{
		var shatterable = Make<ShatterableObject>(s =>
		{
			new GameObject("Whole").transform.SetParent(s.transform); new GameObject("Rock_cell1").transform.SetParent(s.transform);
			new GameObject("Rock_cell2").transform.SetParent(s.transform); s.ShardDeathTime.Value = 1;
		});
		Engine.Step(0.1f);
		var whole = shatterable.WholeObject;
		var shard = shatterable.shards[1];
		// The first step finds the Whole child and the two Rock_cell children as shards, which are
		// hidden until the shatter.
		Assert.Equal(("Whole", 2, false), (whole.name, shatterable.shards.Length, shard.gameObject.activeSelf));
		shatterable.Shatter();
		Engine.Step(0.1f);
		Assert.False(shatterable || whole);
		// Shattering destroys the object and its whole model at the next step, and the shard is
		// shown and detached from the hierarchy.
		Assert.True(shard.gameObject.activeSelf && shard.transform.parent == null);
		// 1.1 s passes the 1 s ShardDeathTime, so the shard is gone.
		Engine.Step(1.1f);
		Assert.False(shard);
	}

	[Fact]
	public void AnalyticsActivatesTheAppOnStartAndResume()
	{
		// The activation count persists across tests, as Dispose does not reset it, so it is read
		// here as a baseline.
		int sent = FB.Activations;
		Application.platform = RuntimePlatform.WebGLPlayer;
		var analytics = Make<Analytics>();
		// WebGLPlayer is only in effect while the first Analytics is made; a second one made on
		// LinuxPlayer leaves the frame rate at -1, so the 60 comes from the WebGL start.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.Equal((true, sent + 1, 60), (FB.IsInitialized, FB.Activations, Application.targetFrameRate));
		analytics.OnApplicationPause(true);
		analytics.OnApplicationPause(false);
		// A pause followed by a resume adds exactly one activation.
		Assert.Equal(sent + 2, FB.Activations);
		Application.targetFrameRate = -1;
		Make<Analytics>();
		Assert.Equal(-1, Application.targetFrameRate);
	}
}
