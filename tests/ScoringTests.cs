using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoringTests : EngineTest
{
    static ScoringSystem LoadScoring(IntEvent scoreEvent = null, GameEvent reset = null, GameEvent newHighScore = null)
    {
        return Engine.Load<ScoringSystem>(s =>
        {
            s.ScoreEvent = scoreEvent ?? Engine.Load<IntEvent>(null);
            s.ResetScoreEvent = reset ?? Event();
            s.OnNewHighScore = newHighScore ?? Event();
        });
    }

    [Fact]
    public void ScoringAddsPointsAndSavesAndAnnouncesANewHighScore()
    {
        PlayerPrefs.SetInt("highscore_key", 5);
        var scoreEvent = Engine.Load<IntEvent>(null);
        var reset = Event();
        var newHighScore = Event();
        int announced = 0;
        newHighScore.Event += () => announced++;
        var scoring = LoadScoring(scoreEvent, reset, newHighScore);
        Assert.Equal(5, scoring.HighScore.Value);

        scoreEvent.Raise(3);
        Assert.Equal(3, scoring.CurrentPoints.Value);
        Assert.Equal(5, scoring.HighScore.Value);
        Assert.False(scoring.WasHighscore.Value);
        scoreEvent.Raise(4);
        Assert.Equal(7, scoring.HighScore.Value);
        Assert.Equal(7, PlayerPrefs.GetInt("highscore_key"));
        Assert.Equal(1, announced);
        Assert.True(scoring.WasHighscore.Value);

        reset.Raise();
        Assert.Equal(0, scoring.CurrentPoints.Value);
        Assert.False(scoring.WasHighscore.Value);
    }

    [Fact]
    public void AHighScoreNotAboveZeroIsSavedButNotAnnounced()
    {
        PlayerPrefs.SetInt("highscore_key", -5);
        var scoring = LoadScoring();

        scoring.Score(-2);

        Assert.Equal(-2, PlayerPrefs.GetInt("highscore_key"));
        Assert.False(scoring.WasHighscore.Value);
    }

    [Fact]
    public void BankKeepsTheLargerBalanceAddsScoresAndStopsWhenDestroyed()
    {
        PlayerPrefs.SetInt("bank_key", 50);
        var scoreEvent = Engine.Load<IntEvent>(null);
        var bank = Engine.Load<BankSystem>(b => { b.ScoreEvent = scoreEvent; b.CurrentBank.Value = 20; });
        Assert.Equal(50, bank.CurrentBank.Value);

        scoreEvent.Raise(5);
        Assert.Equal(55, PlayerPrefs.GetInt("bank_key"));
        Object.Destroy(bank);
        Engine.Step(0);
        scoreEvent.Raise(5);
        Assert.Equal(55, bank.CurrentBank.Value);

        var richer = Engine.Load<BankSystem>(b => { b.ScoreEvent = scoreEvent; b.CurrentBank.Value = 100; });
        Assert.Equal(100, richer.CurrentBank.Value);
    }

    static Pickup MakePickup(string filter, bool animated)
    {
        var pickupObject = new GameObject("Pickup");
        pickupObject.SetActive(false);
        pickupObject.AddComponent<BoxCollider>();
        var pickup = pickupObject.AddComponent<Pickup>();
        pickup.Filter.Value = filter;
        pickup.EnterEvent = Engine.Load<IntEvent>(null);
        pickup.KillEvent = Event();
        pickup.Value.Value = 2;
        pickup.Points.Value = 7;
        pickup.VFX = new GameObject("Sparkle");
        pickup.VFX.transform.SetParent(pickupObject.transform);
        if (animated)
        {
            pickup.anim = pickupObject.AddComponent<Animator>();
            pickup.audioSource = pickupObject.AddComponent<AudioSource>();
            pickup.audioSource.clip = new AudioClip();
        }
        pickupObject.transform.position = new Vector3(1, 2, 3);
        pickupObject.SetActive(true);
        return pickup;
    }

    static List<GameObject> Named(string name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.name == name).ToList();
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

        Assert.Equal(2, entered);
        Assert.Equal(7, scoring.CurrentPoints.Value);
        Assert.Equal("collect", pickup.anim.PlayedState);
        Assert.False(pickup.GetComponent<BoxCollider>().enabled);
        var shot = Named("One shot audio").Single().GetComponent<AudioSource>();
        Assert.True(shot.isPlaying);
        Assert.Same(pickup.audioSource.clip, shot.clip);
        Assert.Equal(pickup.transform.position, shot.transform.position);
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

        Assert.Equal(2, entered);
        Assert.True(unfiltered.audioSource.isPlaying);
        Assert.Null(unfiltered.anim.PlayedState);
        Assert.True(unfiltered);
        Assert.False(plain);
        Assert.False(killed);
        Engine.Step(0.4f);
        Assert.False(unfiltered);
    }

    static FloatReference Xp(float value)
    {
        var reference = new FloatReference();
        reference.Value = value;
        return reference;
    }

    static StringDisplayer Displayer(GameObject owner)
    {
        var displayer = owner.AddComponent<StringDisplayer>();
        displayer.DisplayText = owner.AddComponent<Text>();
        displayer.String.Value = "{0}";
        return displayer;
    }

    [Fact]
    public void ProgressionWidgetFeedsGameOverXpIntoTheBarAndLevelsUp()
    {
        PlayerPrefs.SetFloat("xppppp", 15);
        var widgetObject = new GameObject();
        widgetObject.SetActive(false);
        var widget = widgetObject.AddComponent<ProgressionWidget>();
        widget.XPLevels = new List<FloatReference> { Xp(0), Xp(10), Xp(30), Xp(60) };
        widget.fillSlider = widgetObject.AddComponent<Slider>();
        widget.CurrentLevelText = Displayer(widgetObject);
        widget.NextLevelText = Displayer(widgetObject);
        widget.GameOverEvent = Event();
        widget.OnLevelUp = Event();
        int levelUps = 0;
        widget.OnLevelUp.Event += () => levelUps++;
        widget.LerpSpeed.Value = 100;
        widget.XPPerScore.Value = 2;
        widget.Points.Value = 10;
        widgetObject.SetActive(true);
        Engine.Step(0.1f);

        Assert.Equal(new[] { 10f, 30f, 15f, 30f }, new[] { widget.fillSlider.minValue, widget.fillSlider.maxValue, widget.fillSlider.value, widget.NextXPRequirement.Value });
        Assert.Equal("1 2", widget.CurrentLevelText.DisplayText.text + " " + widget.NextLevelText.DisplayText.text);

        widget.GameOverEvent.Raise();
        Assert.Equal(20, widget.AmountToGive.Value);
        Engine.Step(0.1f);
        Assert.Equal(25, widget.CurrentXP.Value);
        Assert.Equal(25, PlayerPrefs.GetFloat("xppppp"));
        Assert.Equal(0, levelUps);
        Engine.Step(0.1f);
        Assert.Equal(1, levelUps);
        Assert.Equal("2 3", widget.CurrentLevelText.DisplayText.text + " " + widget.NextLevelText.DisplayText.text);

        widget.AmountToGive.Value = 30;
        Engine.Step(0.3f);
        Assert.False(widget);
    }
}
