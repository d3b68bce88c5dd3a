/*
 * Tests for the shared value, event and utility layer: references that may store their value
 * locally or in a scriptable asset, typed and untyped events, formatted text updaters, coloured
 * logging, delayed invokes, deferred child destruction, singletons and runtime sets. The small
 * nested types give the generic bases a concrete type to test with. Most checks call a method
 * directly and then step the engine where the effect is deferred to a frame.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ValuesAndEventsTests : EngineTest
{
	/// <summary>
	/// Counts its calls so the invoke helpers can be timed.
	/// </summary>
	public class Counter : MonoBehaviour
	{
		public int Calls;
		public void Count()
		{
			Calls++;
		}
	}

	public class Manager : Singleton<Manager>
	{
	}

	public class Names : RuntimeSet<string>
	{
	}

	[Fact]
	public void ReferencesShareTheirAssetsValueOnlyInAssetMode()
	{
		var asset = Engine.Load<ScriptableFloat>(a => a.DefaultValue = 1);
		var first = new FloatReference { UseScriptable = true };
		var second = new FloatReference { UseScriptable = true };
		var local = new FloatReference();
		SetField(first, "scriptable", asset);
		SetField(second, "scriptable", asset);
		SetField(local, "scriptable", asset);
		first.Value = 3.14159f;
		local.Value = 7;
		// The two asset-mode references share the asset's value. The local one keeps 7 of its own
		// even though its asset field is set.
		Assert.Equal((3.14159f, 7f, "3.14"), (second.Value, local.Value, asset.ToString("F2", CultureInfo.InvariantCulture)));
		asset.ResetToDefault();
		// ResetToDefault puts back DefaultValue 1, and the asset-mode reference reads that value.
		Assert.Equal(1, first.Value);
	}

	[Fact]
	public void AReferenceTurnedIntoAFormattableObjectMovesIntoAssetModeWithItsValue()
	{
		var level = new IntReference { Value = 3 };
		var asset = (ScriptableInt)(FormattableObject)level;
		level.Value = 4;
		// The conversion puts the reference into asset mode carrying its value of 3, so later
		// writes reach the asset.
		Assert.Equal((true, 4), (level.UseScriptable, asset.Value));
	}

	[Fact]
	public void IntEventRaiseReachesUntypedListenersFirstThenTypedOnesWithTheValue()
	{
		var scored = Engine.Load<IntEvent>(e => e.name = "Scored");
		var calls = new List<string>();
		((GameEvent)scored).Event += () => calls.Add("untyped");
		scored.Event += value => calls.Add("typed " + value);
		var log = Logged(() => scored.Raise(5));

		// Untyped listeners run before the typed ones, and typed listeners get the raised value.
		Assert.Equal(new[] { "untyped", "typed 5" }, calls);
		Assert.Contains("Scored rasied!", log);
		// A raise on an unnamed event logs nothing.
		Assert.Equal("", Logged(Event().Raise));
	}

	[Fact]
	public void StringUpdaterShowsTheStringFormattedWithItsVariables()
	{
		var shown = new GameObject().AddComponent<StringUpdater>();
		shown.DisplayText = shown.gameObject.AddComponent<Text>();
		shown.String.Value = "Level {0}";
		Engine.Step(0.1f);
		// With no variables set, the placeholder is shown as is.
		Assert.Equal("Level {0}", shown.DisplayText.text);
		var level = new IntReference { Value = 3 };
		shown.SetFormatVariables(level);
		// SetFormatVariables formats at once, and later changes to the variable show after a step.
		Assert.Equal("Level 3", shown.DisplayText.text);
		level.Value = 4;
		Engine.Step(0.1f);
		Assert.Equal("Level 4", shown.DisplayText.text);
		shown.SetText("Lv {0}!");
		Assert.Equal("Lv 4!", shown.DisplayText.text);
	}

	[Fact]
	public void DLogsTheMessageInItsColourWithTheObjectsInBrackets()
	{
		// LG wraps the message in green and adds its arguments in parentheses; LR uses red and
		// adds nothing when there are no arguments.
		Assert.Equal("<color=green>hit</color> (1, 2)", Logged(() => "hit".LG(1, 2)).Trim());
		Assert.Equal("<color=red>hit</color>", Logged(() => "hit".LR()).Trim());
	}

	[Fact]
	public void InvokeSafeCallsAfterTheDelayAndDestroyChildrenAtTheFramesEnd()
	{
		var counter = new GameObject().AddComponent<Counter>();
		counter.InvokeSafe(counter.Count, 0.5f);
		Engine.Step(0.4f);
		Assert.Equal(0, counter.Calls);
		Engine.Step(0.2f);
		Assert.Equal(1, counter.Calls);
		counter.InvokeRepeatingSafe(counter.Count, 0, 1);
		Engine.Step(0.1f);
		Engine.Step(1);
		// The repeating invoke with delay 0 and interval 1 fires on the first step and again after
		// another 1 s, for 3 calls in all.
		Assert.Equal(3, counter.Calls);
		var child = new GameObject();
		child.transform.SetParent(counter.transform);
		counter.transform.DestroyChildren();
		// The child survives the call itself and is only gone after the frame ends.
		Assert.True(child);
		Engine.Step(0.1f);
		Assert.True(!child && counter.transform.childCount == 0);
	}

	[Fact]
	public void SingletonsFindTheirObjectAgainAfterItIsReplaced()
	{
		var manager = new GameObject().AddComponent<Manager>();
		Assert.Same(manager, Manager.Instance);
		UnityEngine.Object.Destroy(manager.gameObject);
		Engine.Step(0);
		var replacement = new GameObject().AddComponent<Manager>();
		// After the first object is destroyed, Instance finds the new one instead of keeping the
		// dead reference.
		Assert.Same(replacement, Manager.Instance);
	}

	[Fact]
	public void RuntimeSetAddsAnItemOnceAndRemovesIt()
	{
		var names = Engine.Load<Names>(null);
		names.Add("a");
		names.Add("a");
		// Adding an item that is already present changes nothing.
		Assert.Single(names.Items);
		names.Remove("a");
		Assert.Empty(names.Items);
	}
}
