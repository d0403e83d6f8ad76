/*
 * Checks the player's stats over time: hunger, thirst and loneliness (brain) falling each second,
 * their warnings, and health rising or falling with food. It also checks that values are clamped,
 * that stats are saved and loaded, and the death countdown with its revive option. Tests set
 * PlayerStats fields directly, wait, and then read fields, HUD images, prefs and the message list.
 * Said checks whether the localized text of a key was shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerStatsTests
{
	static PlayerStats P => GameSession.Get<PlayerStats>("Player");
	static bool Said(string key) => MessageArray.message.Contains(Localization.GetText(key));

	[Fact]
	public void StatsFallEachSecondAndShowInTheirBars()
	{
		GameSession.Start();
		GameSession.Wait(10);
		var p = P;
		// The ranges allow 9 or 10 ticks in 10 s. Hunger at 1.5 a tick lies in 84.9 to 86.5,
		// thirst at 1.8 in 81.9 to 83.8, and brain at 0.1 in 98.9 to 99.1.
		Assert.InRange(p.currentHungry, 99.9f - 1.5f * 10, 100 - 1.5f * 9);
		Assert.InRange(p.currentThirst, 99.9f - 1.8f * 10, 100 - 1.8f * 9);
		Assert.InRange(p.currentBrain, 99.9f - 0.1f * 10, 100 - 0.1f * 9);
		Assert.Equal(100, p.currentHealth);
		Assert.Equal(p.currentThirst / 100, GameSession.Get<Image>("UI/StatsPanel/Thirst").fillAmount);
	}

	[Fact]
	public void WarningsShowOnceUntilSelfStats()
	{
		GameSession.Start();
		var p = P;
		// One tick takes hunger to 29.5, thirst to 29.2 and brain to 49.95, which raises all three
		// warnings.
		p.currentHungry = p.currentThirst = 31;
		p.currentBrain = 50.05f;
		GameSession.Wait(1.1f);
		Assert.True(Said("Hunger") && Said("Dehydration") && Said("Loneliness"));
		MessageArray.message.Clear();
		GameSession.Wait(2);
		// Each warning is shown once, and SelfStats lets them show again.
		Assert.Empty(MessageArray.message);
		p.SelfStats();
		GameSession.Wait(0.1f);
		Assert.True(Said("Hunger") && Said("Dehydration") && Said("Loneliness"));
	}

	[Fact]
	public void HealthRisesWhenFedFallsWhenStarvingAndStatsStayInRange()
	{
		GameSession.Start();
		var p = P;
		p.currentHealth = 50;
		GameSession.Wait(1);
		// While fed, health climbs about 1 a second, from 50 to about 51.
		Assert.InRange(p.currentHealth, 50.9f, 51.1f);
		p.currentHungry = 5;
		GameSession.Wait(0.55f);
		// At hunger 5, health drops to about 47.5 within 0.55 s and the blood splat shows.
		Assert.InRange(p.currentHealth, 47.4f, 47.6f);
		Assert.True(GameSession.Get<Image>("UI/BloodSplat/Splat0").enabled);
		p.currentHungry = -5;
		p.currentThirst = 150;
		p.currentBrain = 5;
		GameSession.Wait(1);
		// Values out of range are clamped: hunger of -5 becomes 0, and thirst of 150 is held at
		// 100 before it falls. A low brain value widens the field of view past 65.
		Assert.Equal(0, p.currentHungry);
		Assert.InRange(p.currentThirst, 98, 100);
		Assert.True(Camera.main.fieldOfView > 65);
	}

	[Fact]
	public void StatsAreSavedOnPauseAndDestroyAndLoadedAtStart()
	{
		GameSession.Start();
		Assert.Equal(100, P.currentBrain);
		P.currentHealth = 60;
		// An application pause writes Health. Loading scene 0 again brings back the 55 set after
		// that pause, so the value is also saved when the scene is destroyed.
		Engine.SendApplicationMessage("OnApplicationPause", true);
		Assert.Equal(60, ProtectedPrefs.GetFloat("Health"));
		P.currentHealth = 55;
		SceneManager.LoadScene(0);
		GameSession.Wait(0.1f);
		Assert.InRange(P.currentHealth, 55, 55.2f);
	}

	[Fact]
	public void DeathCountsDownWipesThePrefsAndStartsANewGame()
	{
		GameSession.Start();
		var p = P;
		ProtectedPrefs.SetInt("AutoHook", 1);
		p.sensetiveSlider.value = 0.5f;
		p.currentHealth = 0;
		GameSession.Wait(0.1f);
		Assert.True(p.goPanel.activeSelf);
		Assert.StartsWith(Localization.GetText("Lived"), p.liveOnCraft.text);
		// Death shows the game over panel with the time lived and a countdown that starts at 10.
		Assert.Equal("10", p.overGameText.text);
		// Nothing is saved once dead.
		Engine.SendApplicationMessage("OnApplicationPause", true);
		Assert.False(ProtectedPrefs.HasKey("Health") || ProtectedPrefs.HasKey("PlayTime"));
		GameSession.Wait(5);
		Assert.Equal("5", p.overGameText.text);
		GameSession.Wait(5.1f);
		// About 10 s after death the prefs are wiped except these five keys, and AutoHook keeps
		// its value.
		Assert.Equal(new[] { "AutoHook", "HealthyGame", "Language", "Score", "SensetivityValue" }, Engine.PrefsEntries.Select(e => e.Key).OrderBy(k => k));
		Assert.Equal(1, ProtectedPrefs.GetInt("AutoHook"));
		GameSession.Wait(1);
		// A second later the old player is destroyed and a new game begins. It has full health,
		// the starter 5 wood, and the slider restored from SensetivityValue.
		Assert.True(p == null);
		Assert.Equal(100, P.currentHealth);
		Assert.Equal(5, ProtectedPrefs.GetInt("Wood"));
		Assert.Equal(0.5f, P.sensetiveSlider.value);
	}

	[Fact]
	public void ReviveAdStopsTheCountdownAndRestoresThePlayer()
	{
		GameSession.Start();
		var p = P;
		var shark = GameSession.Find("Shark").transform;
		shark.position = new Vector3(3, -2, 3);
		p.transform.position = new Vector3(5, 0.75f, 5);
		p.currentHealth = 0;
		p.currentHungry = 2;
		GameSession.Wait(2);
		// Reviving 2 s into the countdown restores health and hunger to 100 and puts the player at
		// the origin. It also moves the shark to about (20, -2, 20).
		Engine.PointerClick(GameSession.Find("UI/GameOverPanel/ReviveButton"));
		GameSession.Wait(0.1f);
		Assert.False(p.gameOver || p.goPanel.activeSelf);
		Assert.True(p.currentHealth == 100 && p.currentHungry == 100);
		Assert.Equal(new Vector3(0, 0.75f, 0), p.transform.position);
		Assert.True(Vector3.Distance(new Vector3(20, -2, 20), shark.position) < 1);
		GameSession.Wait(12);
		// After 12 more seconds the player still exists and the prefs were not wiped, so the
		// countdown stopped.
		Assert.True(p != null && ProtectedPrefs.HasKey("Wood"));
	}

	[Fact]
	public void SensitivitySliderSetsTheLookSpeedAndIsKept()
	{
		GameSession.Start();
		Example.Commands.Run("click UI/ButtonsPanel/PauseButton");
		Example.Commands.Run("slide UI/PausePanel/SensetiveSlider 0.5");
		Example.Commands.Run("click UI/PausePanel/ResumeButton");
		Assert.Equal(0.5f, MouseLook.Sensitivity);
		Example.Commands.Run("look 10 0");
		// A look of 10 at sensitivity 0.5 turns the camera 5 degrees, and the setting survives a
		// restart.
		Assert.Equal(5, Camera.main.transform.localEulerAngles.y, 3);
		GameSession.QuitAndRestart();
		Assert.Equal(0.5f, MouseLook.Sensitivity);
		Assert.Equal(0.5f, P.sensetiveSlider.value);
	}
}
