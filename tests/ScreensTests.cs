/*
 * Tests for UI screens and toggles that each wire a Canvas or GameObjects together with events.
 * The tests raise Show and Hide events or call the press handlers, then check enabled and active
 * flags. The audio listener controller is checked to copy its values on each step, and the image
 * fade is sampled at fixed steps to check its in, hold and out timeline.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreensTests : EngineTest
{
	[Fact]
	public void MenuHidesOnPlayAndShowsAgainOnItsEvent()
	{
		var menu = Make<MenuUIManager>(m => { m.HideEvent = Event(); m.ShowEvent = Event(); m.Canvas = m.gameObject.AddComponent<Canvas>(); });
		var hidden = Heard(menu.HideEvent);
		menu.OnPlayPressed();
		// Pressing play both disables the canvas and raises HideEvent once.
		Assert.Equal((false, 1), (menu.Canvas.enabled, hidden.Count));
		menu.ShowEvent.Raise();
		Assert.True(menu.Canvas.enabled);
	}

	[Fact]
	public void GameOverShowsTheHighscoreBannerOnlyAfterAHighScore()
	{
		var banner = new GameObject();
		var screen = Make<GameOverUIManager>(s => { s.Canvas = s.gameObject.AddComponent<Canvas>(); s.ShowEvent = Event(); s.HideEvent = Event(); s.HighscoreUI = banner; });
		screen.HideEvent.Raise();
		Assert.False(screen.Canvas.enabled);
		screen.ShowEvent.Raise();
		// The banner shows only if WasHighscore is already true when ShowEvent is raised, and
		// hiding turns it off again.
		Assert.Equal((true, false), (screen.Canvas.enabled, banner.activeSelf));
		screen.WasHighscore.Value = true;
		screen.ShowEvent.Raise();
		Assert.True(banner.activeSelf);
		screen.HideEvent.Raise();
		Assert.False(banner.activeSelf);
	}

	[Fact]
	public void SecondGameOverScreenAlsoTogglesTheCanvasObjectAndTheOtherEntries()
	{
		var canvas = new GameObject().AddComponent<Canvas>();
		var banner = new GameObject();
		var other = new GameObject();
		// This screen also deactivates the canvas GameObject, and the hideonhs entries show when
		// there is no high score but are hidden while the banner is up.
		var screen = Make<SHIT>(s => { s.Canvas = canvas; s.ShowEvent = Event(); s.HideEvent = Event(); s.HighscoreUI = banner; s.hideonhs = new[] { other }; });
		screen.HideEvent.Raise();
		Assert.False(canvas.gameObject.activeSelf || canvas.enabled || banner.activeSelf);
		screen.ShowEvent.Raise();
		Assert.True(canvas.gameObject.activeSelf && canvas.enabled && other.activeSelf && !banner.activeSelf);
		screen.WasHighscore.Value = true;
		screen.ShowEvent.Raise();
		Assert.True(banner.activeSelf && !other.activeSelf);
	}

	[Fact]
	public void AudioToggleFlipsAndShowsTheMatchingObject()
	{
		var on = new GameObject();
		var off = new GameObject();
		var toggle = Make<AudioToggle>(t => { t.IsAudioActive.Value = true; t.AudioOnObject = on; t.AudioOffObject = off; });
		// The on and off objects are already set to match the true value as soon as the toggle is
		// built.
		Assert.True(on.activeSelf && !off.activeSelf);
		toggle.OnPressed();
		Assert.True(!toggle.IsAudioActive.Value && !on.activeSelf && off.activeSelf);
		var bare = Make<AudioToggle>();
		bare.OnPressed();
		// With neither object assigned, pressing still flips the default false to true.
		Assert.True(bare.IsAudioActive.Value);
	}

	[Fact]
	public void VariableToggleFlipsTheSharedAsset()
	{
		var asset = Engine.Load<ScriptableBool>(null);
		// In asset mode the press flips the shared ScriptableBool itself, from false to true.
		var toggle = Make<VariableToggle>(t => { t.Variable.UseScriptable = true; SetField(t.Variable, "scriptable", asset); });
		toggle.OnPressed();

		Assert.True(asset.Value);
	}

	[Fact]
	public void AudioListenerFollowsVolumeAndPauseEveryFrame()
	{
		var controller = Make<AudioListenerController>(c => { c.Volume.Value = 0.25f; c.IsPaused.Value = true; });
		Engine.Step(0.1f);
		Assert.Equal((0.25f, true), (AudioListener.volume, AudioListener.pause));
		controller.Volume.Value = 1;
		controller.IsPaused.Value = false;
		Engine.Step(0.1f);
		Assert.Equal((1f, false), (AudioListener.volume, AudioListener.pause));
	}

	[Fact]
	public void ImageFadesInHoldsFadesOutThenRaisesOnFadeOutOnce()
	{
		// Each phase lasts 1 s. The alpha read after each 0.25 s step equals the time elapsed
		// before that step, so the fade-in tops out at 0.75 and the fade-out is read as 0.5 then
		// 0.25.
		var fade = Make<ImageFadeInOut>(f => { f.Image = f.gameObject.AddComponent<Image>(); f.InTimer.Value = f.StayTimer.Value = f.OutTimer.Value = 1; f.OnFadeOut = Event(); });
		int fadedOut = 0;
		fade.OnFadeOut.Event += () => fadedOut++;
		var alphas = new List<float>();
		for (int i = 0; i < 12; i++)
		{
			Engine.Step(0.25f);
			alphas.Add(fade.Image.color.a);
		}
		Assert.Equal(0, fadedOut);
		Engine.Step(0.25f);
		Engine.Step(0.25f);
		Assert.Equal(new[] { 0, 0.25f, 0.5f, 0.75f, 0.75f, 0.75f, 0.75f, 0.75f, 0.75f, 0.75f, 0.5f, 0.25f }, alphas);
		// OnFadeOut fires once, only in the steps after the 3 s timeline.
		Assert.Equal(1, fadedOut);
	}
}
