/*
 * Tests for score keeping, the money bank, collectable pickups and the XP progression widget.
 * Persistent values live under PlayerPrefs keys, and the tests seed those keys before loading a
 * system so they can check what is read back and what is saved. LoadScoring builds a ScoringSystem
 * with fresh events that the pickup test also uses to observe points. Time-based parts, such as
 * the pickup's collect delay and the widget's XP fill, are checked by stepping the engine in fixed
 * amounts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoringTests : EngineTest
{
	static ScoringSystem LoadScoring()
	{
		// ScoreEvent is an IntEvent that carries points, while the reset and new-high-score events
		// carry no value.
		return Engine.Load<ScoringSystem>(s => { s.ScoreEvent = Engine.Load<IntEvent>(null); s.ResetScoreEvent = Event(); s.OnNewHighScore = Event(); });
	}

	[Fact]
	public void ScoringAddsPointsAndSavesAndAnnouncesANewHighScore()
	{
		PlayerPrefs.SetInt("highscore_key", 5);
		var scoring = LoadScoring();
		var announced = Heard(scoring.OnNewHighScore);
		// The stored 5 is read in as the high score, and the asset is flagged so it is not
		// unloaded.
		Assert.Equal((5, HideFlags.DontUnloadUnusedAsset), (scoring.HighScore.Value, scoring.hideFlags));
		scoring.ScoreEvent.Raise(3);
		Assert.Equal((3, 5, false), (scoring.CurrentPoints.Value, scoring.HighScore.Value, scoring.WasHighscore.Value));
		scoring.ScoreEvent.Raise(4);
		// Points 3 + 4 = 7 beat the stored 5, so 7 is saved, WasHighscore turns true and the
		// announcement is heard once.
		Assert.Equal((7, 7, true), (scoring.HighScore.Value, PlayerPrefs.GetInt("highscore_key"), scoring.WasHighscore.Value));
		Assert.Single(announced);
		scoring.ResetScoreEvent.Raise();
		Assert.Equal((0, false), (scoring.CurrentPoints.Value, scoring.WasHighscore.Value));
		scoring.HighScore.Value = -5;
		scoring.Score(-2);
		// After the reset, points go from 0 to -2, which beats the forced -5; -2 is saved, but
		// WasHighscore stays false and no second announcement is made.
		Assert.Equal((-2, false, 1), (PlayerPrefs.GetInt("highscore_key"), scoring.WasHighscore.Value, announced.Count));
	}

	[Fact]
	public void BankKeepsTheLargerBalanceAddsScoresAndStopsWhenDestroyed()
	{
		PlayerPrefs.SetInt("bank_key", 50);
		var scoreEvent = Engine.Load<IntEvent>(null);
		var bank = Engine.Load<BankSystem>(b => { b.ScoreEvent = scoreEvent; b.CurrentBank.Value = 20; });
		// The stored 50 wins over the asset's 20, the larger of the two.
		Assert.Equal((50, HideFlags.DontUnloadUnusedAsset), (bank.CurrentBank.Value, bank.hideFlags));
		scoreEvent.Raise(5);
		Assert.Equal(55, PlayerPrefs.GetInt("bank_key"));
		Object.Destroy(bank);
		Engine.Step(0);
		scoreEvent.Raise(5);
		// Once the bank is destroyed and a frame passes, a raised score no longer changes its
		// balance.
		Assert.Equal(55, bank.CurrentBank.Value);
		var richer = Engine.Load<BankSystem>(b => { b.ScoreEvent = scoreEvent; b.CurrentBank.Value = 100; });
		Assert.Equal(100, richer.CurrentBank.Value);
	}

	/// <summary>
	/// Filter is the tag a collider needs, where an empty filter takes any collider. Value 2 goes
	/// out on EnterEvent and Points 7 go to scoring. The animated variant adds the Animator and the
	/// clip-bearing AudioSource.
	/// </summary>
	static Pickup MakePickup(string filter, bool animated)
	{
		return Make<Pickup>(p =>
		{
			p.gameObject.AddComponent<BoxCollider>(); p.Filter.Value = filter; p.EnterEvent = Engine.Load<IntEvent>(null); p.KillEvent = Event();
			p.Value.Value = 2; p.Points.Value = 7; p.VFX = Prefab("Sparkle"); p.transform.position = new Vector3(1, 2, 3);
			if (animated)
			{
				p.anim = p.gameObject.AddComponent<Animator>(); p.audioSource = p.gameObject.AddComponent<AudioSource>(); p.audioSource.clip = new AudioClip();
			}
		});
	}

	[Fact]
	public void APickupCollectedByItsTagScoresItsPointsAndDiesAfterTheAnimation()
	{
		var scoring = LoadScoring();
		var pickup = MakePickup("Player", true);
		int entered = 0;
		pickup.EnterEvent.Event += value => entered = value;
		var other = new GameObject { tag = "Enemy" }.AddComponent<BoxCollider>();
		pickup.SendMessage("OnTriggerEnter", other);
		Assert.Equal(0, entered);
		other.tag = "Player";
		pickup.SendMessage("OnTriggerEnter", other);
		// A matching tag plays "collect", disables the collider so it cannot collect twice, and
		// plays the clip on a separate one-shot object at the pickup.
		Assert.Equal((2, 7, "collect", false), (entered, scoring.CurrentPoints.Value, pickup.anim.PlayedState, pickup.GetComponent<BoxCollider>().enabled));
		var shot = Named("One shot audio").Single().GetComponent<AudioSource>();
		Assert.Equal((true, pickup.audioSource.clip, pickup.transform.position), (shot.isPlaying, shot.clip, shot.transform.position));
		// The pickup still exists 0.4 s after collection and is gone by 0.5 s, leaving the Sparkle
		// effect at its position.
		Engine.Step(0.4f);
		Assert.True(pickup);
		Engine.Step(0.1f);
		Assert.False(pickup);
		Assert.Equal(new Vector3(1, 2, 3), Named("Sparkle(Clone)").Single().transform.position);
	}

	[Fact]
	public void UnfilteredAndUnanimatedPickupsAndTheKillEvent()
	{
		var other = new GameObject { tag = "Player" }.AddComponent<BoxCollider>();
		var unfiltered = MakePickup("", true);
		var plain = MakePickup("Player", false);
		var killed = MakePickup("", false);
		int entered = 0;
		unfiltered.EnterEvent.Event += value => entered = value;
		unfiltered.SendMessage("OnTriggerEnter", other);
		plain.SendMessage("OnTriggerEnter", other);
		killed.KillEvent.Raise();
		Engine.Step(0.1f);
		// The unfiltered pickup plays its own audio source and leaves the animator unplayed. The
		// unanimated pickup and the one hit by KillEvent are both gone within one step, while the
		// unfiltered one lasts until about 0.5 s.
		Assert.Equal((2, true, null, false), (entered, unfiltered.audioSource.isPlaying, unfiltered.anim.PlayedState, unfiltered.GetComponent<BoxCollider>().enabled));
		Assert.True(unfiltered && !plain && !killed);
		Engine.Step(0.4f);
		Assert.False(unfiltered);
	}

	static StringDisplayer Displayer(GameObject owner)
	{
		var displayer = owner.AddComponent<StringDisplayer>();
		displayer.DisplayText = owner.AddComponent<Text>();
		// A format of "{0}" shows the level number alone.
		displayer.String.Value = "{0}";
		return displayer;
	}

	[Fact]
	public void ProgressionWidgetFeedsGameOverXpIntoTheBarAndLevelsUp()
	{
		PlayerPrefs.SetFloat("xppppp", 15);
		var widget = Make<ProgressionWidget>(w =>
		{
			w.XPLevels = new[] { 0f, 10, 30, 60 }.Select(xp => new FloatReference { Value = xp }).ToList(); w.fillSlider = w.gameObject.AddComponent<Slider>();
			w.CurrentLevelText = Displayer(w.gameObject); w.NextLevelText = Displayer(w.gameObject); w.GameOverEvent = Event(); w.OnLevelUp = Event();
			w.LerpSpeed.Value = 100; w.XPPerScore.Value = 2; w.Points.Value = 10;
		});
		var levelUps = Heard(widget.OnLevelUp);
		Engine.Step(0.1f);
		// The saved XP of 15 lies between levels 10 and 30, so the bar spans 10 to 30 and the
		// texts read level 1 and next level 2.
		Assert.Equal(new[] { 10f, 30f, 15f, 30f }, new[] { widget.fillSlider.minValue, widget.fillSlider.maxValue, widget.fillSlider.value, widget.NextXPRequirement.Value });
		Assert.Equal("1 2", widget.CurrentLevelText.DisplayText.text + " " + widget.NextLevelText.DisplayText.text);
		widget.GameOverEvent.Raise();
		// Game over gives Points 10 × XPPerScore 2 = 20.
		Assert.Equal(20, widget.AmountToGive.Value);
		Engine.Step(0.1f);
		// With LerpSpeed 100, XP fills 10 per 0.1 s step, from 15 to 25, and is saved as it goes.
		// The next step passes 30 and levels up once.
		Assert.Equal((25, 25, 0), (widget.CurrentXP.Value, PlayerPrefs.GetFloat("xppppp"), levelUps.Count));
		Engine.Step(0.1f);
		Assert.Single(levelUps);
		Assert.Equal("2 3", widget.CurrentLevelText.DisplayText.text + " " + widget.NextLevelText.DisplayText.text);
		widget.AmountToGive.Value = 30;
		Engine.Step(0.3f);
		// Another 30 XP pushes past the last level of 60, and the widget ends up destroyed.
		Assert.False(widget);
	}
}
