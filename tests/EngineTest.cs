/*
 * Base for the engine tests, which run one at a time because the engine is global state: each test
 * is torn down by Dispose, while the helpers build components, prefabs and events, capture console
 * output, set private fields by reflection and record which events were raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The engine is static state: each test ends by destroying all it made.</summary>
public abstract class EngineTest : IDisposable
{
	public void Dispose()
	{
		foreach (var obj in Resources.FindObjectsOfTypeAll<UnityEngine.Object>())
		{
			UnityEngine.Object.Destroy(obj);
		}
		// Destroyed objects are removed at the next step, so a zero-length step completes the
		// teardown before the next test starts.
		Engine.Step(0);
		PlayerPrefs.DeleteAll();
	}

	protected static string Logged(Action act)
	{
		var previous = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		act();
		Console.SetOut(previous);
		return log.ToString();
	}

	protected static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	protected static T Make<T>(Action<T> set = null) where T : MonoBehaviour
	{
		var owner = new GameObject(typeof(T).Name);
		// The object stays inactive while set runs, so the component's fields are in place before
		// activation lets its callbacks run.
		owner.SetActive(false);
		var component = owner.AddComponent<T>();
		set?.Invoke(component);
		owner.SetActive(true);
		return component;
	}

	protected static List<string> Heard(params GameEvent[] events)
	{
		var heard = new List<string>();
		foreach (var gameEvent in events)
		{
			gameEvent.Event += () => heard.Add(gameEvent.name);
		}
		return heard;
	}

	protected static GameObject Prefab(string name)
	{
		var holder = new GameObject();
		// The inactive holder keeps the template out of play, while the template's own active flag
		// stays set.
		holder.SetActive(false);
		var template = new GameObject(name);
		template.transform.SetParent(holder.transform);
		return template;
	}

	protected static List<GameObject> Named(string name)
	{
		return Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.name == name).ToList();
	}

	protected static GameEvent Event(string name = "Event")
	{
		return Engine.Load<GameEvent>(e => e.name = name);
	}
}
