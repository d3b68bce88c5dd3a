using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stand-in engine is static state: each test destroys every object it made, and forgets the
/// saved values, when it ends.
/// </summary>
public abstract class EngineTest : IDisposable
{
    public void Dispose()
    {
        foreach (var obj in Resources.FindObjectsOfTypeAll<GameObject>())
        {
            obj.SetActive(false);
        }
        foreach (var obj in Resources.FindObjectsOfTypeAll<UnityEngine.Object>())
        {
            UnityEngine.Object.Destroy(obj);
        }
        Engine.Step(0);
        PlayerPrefs.DeleteAll();
    }

    /// <summary>What Debug.Log printed while act ran.</summary>
    protected static string Logged(Action act)
    {
        var previous = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return log.ToString();
    }

    /// <summary>Sets a serialized field that the scripts keep protected, as the serializer does.</summary>
    protected static void SetField(object target, string field, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var info = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(field);
    }

    /// <summary>A component on a new object, its fields set before it wakes.</summary>
    protected static T Make<T>(Action<T> set = null) where T : MonoBehaviour
    {
        var owner = new GameObject(typeof(T).Name);
        owner.SetActive(false);
        var component = owner.AddComponent<T>();
        set?.Invoke(component);
        owner.SetActive(true);
        return component;
    }

    /// <summary>The names of the events raised, in order.</summary>
    protected static List<string> Heard(params GameEvent[] events)
    {
        var heard = new List<string>();
        foreach (var gameEvent in events)
        {
            gameEvent.Event += () => heard.Add(gameEvent.name);
        }
        return heard;
    }

    /// <summary>A template object kept under an inactive holder, as a prefab is.</summary>
    protected static GameObject Prefab(string name)
    {
        var holder = new GameObject();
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
