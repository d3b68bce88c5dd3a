using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ValuesAndEventsTests : EngineTest
{
    [Fact]
    public void IntEventRaiseReachesUntypedListenersFirstThenTypedOnesWithTheValue()
    {
        var scored = Engine.Load<IntEvent>(e => e.name = "Scored");
        var calls = new List<string>();
        ((GameEvent)scored).Event += () => calls.Add("untyped");
        scored.Event += value => calls.Add("typed " + value);

        var log = Logged(() => scored.Raise(5));

        Assert.Equal(new[] { "untyped", "typed 5" }, calls);
        Assert.Contains("Scored rasied!", log);
    }
}
