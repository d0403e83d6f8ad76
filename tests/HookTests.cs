/*
 * Drives the hook and the fishing rod through the game session harness, then checks the charge
 * power, the thrown hook's velocity, the reel line and the rod float. A press is held for a set
 * time and then released. Thrown objects are found among the scene roots by their instantiated
 * "(Clone)" name, so a missing root means the hook or float was removed or never thrown.
 * StartWithHook and CastRod set up the two tools. Throw is a hold, a release and a short wait, so
 * the release has been handled before anything is asserted.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HookTests
{
	static GameObject HookButton => GameSession.Find("UI/ButtonsPanel/HookButton");
	static float Power => GameSession.Get<Image>("UI/HookPower").fillAmount;
	static Inventory Inv => GameSession.Get<Inventory>("GameController");

	/// <summary>
	/// Returns null when no root has that name, which several tests assert after a throw is refused
	/// or the hook is reeled in.
	/// </summary>
	static Transform Thrown(string name = "HookThrown(Clone)") => Engine.SceneRoots.FirstOrDefault(r => r.name == name)?.transform;

	static void StartWithHook()
	{
		GameSession.Start();
		// On a fresh start bar slot 0 holds the hook, so selecting it equips the hook.
		Inv.ItemPanelSelect(0);
	}

	static void Throw(float hold)
	{
		Engine.PointerDown(HookButton);
		GameSession.Wait(hold);
		Engine.PointerUp(HookButton);
		// The 0.05 s after release lets the throw be spawned before callers look for it.
		GameSession.Wait(0.05f);
	}

	[Fact]
	public void ChargeStopsAtHookLevelCapAndThrowsWithThatPower()
	{
		GameSession.Start();
		// The level is stored and then the game restarted, so the session begins with level 3 as
		// its charge cap.
		ProtectedPrefs.SetInt("HookLevel", 3);
		GameSession.QuitAndRestart();
		Inv.ItemPanelSelect(0);
		Engine.PointerDown(HookButton);
		GameSession.Wait(1);
		// One second of holding is expected to fill 0.7 of the power bar, to two decimals.
		Assert.Equal(0.7f, Power, 2);
		GameSession.Wait(2);
		// Two more seconds would pass 1 if charging went on, so staying within 1 to 1.04 shows the
		// cap holds.
		Assert.InRange(Power, 1f, 1.04f);
		Engine.PointerUp(HookButton);
		GameSession.Wait(0.05f);
		var hook = Thrown();
		// At full charge the hook leaves with a forward speed of 10 to 10.4, and the power bar
		// drops back to zero.
		Assert.InRange(hook.GetComponent<Rigidbody>().velocity.z, 10f, 10.4f);
		Assert.Equal(0f, Power);
		GameSession.Wait(3);
		var line = GameSession.Get<LineRenderer>("Player/MainCamera/Hands/Hook");
		Assert.True(line.enabled);
		// Point 1 of the line's stored points, read through GameSession.Field, is expected to sit
		// within 0.05 of the landed hook.
		Assert.True(Vector3.Distance(hook.position, ((System.Collections.Generic.List<Vector3>)GameSession.Field(line, "points"))[1]) < 0.05f);

		// Resetting the bar buttons is expected to remove the thrown hook.
		Inv.ResetButtons();
		GameSession.Wait(0.1f);
		Assert.Null(Thrown());
	}

	[Fact]
	public void QuickTapThrowsWithPowerTwo()
	{
		StartWithHook();
		Throw(0.05f);
		// A 0.05 s tap still gives a forward speed of exactly 2, against 10 for a full charge.
		Assert.Equal(2f, Thrown().GetComponent<Rigidbody>().velocity.z, 3);
	}

	[Fact]
	public void SteepPitchRefusesTheThrowWithHookInfo()
	{
		StartWithHook();
		// A pitch of 45 degrees is steep enough to refuse the throw, while CastRod's 30 degrees is
		// not.
		GameSession.Find("Player/MainCamera").transform.localEulerAngles = new Vector3(45, 0, 0);
		Throw(1);
		Assert.Null(Thrown());
		Assert.Equal(0f, Power);
		Assert.Contains(Localization.GetText("HookInfo"), MessageArray.message);
	}

	[Fact]
	public void HoldingReelsTheHookInUntilItReachesThePlayer()
	{
		StartWithHook();
		Throw(1);
		GameSession.Wait(3);
		var hook = Thrown();
		var landed = hook.position;
		Engine.PointerDown(HookButton);
		GameSession.Wait(0.5f);
		// Held after landing, the button reels at speed 7, and half a second moves the hook more
		// than 3 units toward the player. Release sets the speed back to 0 and the hook stays
		// where it is.
		Assert.Equal(7f, Float.hookSpeed);
		Assert.True(hook.position.z < landed.z - 3f);
		Engine.PointerUp(HookButton);
		Assert.Equal(0f, Float.hookSpeed);
		landed = hook.position;
		GameSession.Wait(0.5f);
		Assert.True(Vector3.Distance(landed, hook.position) < 0.05f);

		Engine.PointerDown(HookButton);
		GameSession.Wait(3);
		// Three seconds of reeling brings the hook back to the player, where it is removed.
		Assert.Null(Thrown());
		Engine.PointerUp(HookButton);
		GameSession.Wait(0.05f);
		Engine.PointerDown(HookButton);
		GameSession.Wait(0.5f);
		// Once the hook is gone, the same button charges a new throw again.
		Assert.True(Power > 0f);
	}

	/// <summary>The rod on bar slot 1, the player off the raft looking down at the sea.</summary>
	static GameObject CastRod()
	{
		// Item 12 goes to the first empty bar slot, slot 1, which is then selected. The player
		// stands at z -10 and the wait of 0.5 s lets the cast happen.
		GameSession.Start();
		ProtectedPrefs.SetInt("FishRog", 1);
		Inv.AddNewToItemsPanel(12, 1);
		GameSession.Find("Player").transform.position = new Vector3(1, 0.75f, -10);
		GameSession.Find("Player/MainCamera").transform.localEulerAngles = new Vector3(30, 0, 0);
		Inv.ItemPanelSelect(1);
		GameSession.Wait(0.5f);
		return GameSession.Find("UI/ButtonsPanel/FishButton");
	}

	[Fact]
	public void RodCastsAndCatchesAFishAfterTwentySeconds()
	{
		var fishButton = CastRod();
		// Quest 12 is the step that a catch advances: after the catch Quest is 13 and NeedQuest is
		// 14.
		ProtectedPrefs.SetInt("Quest", 12);
		Assert.NotNull(Thrown("RodFloat(Clone)"));
		// The bite comes at 20 s: the fish button is still hidden at 19 s and shows one second
		// later.
		GameSession.Wait(19);
		Assert.False(fishButton.activeSelf);
		GameSession.Wait(1);
		Assert.True(fishButton.activeSelf);

		Engine.PointerClick(fishButton);
		GameSession.Wait(0.05f);
		Assert.Equal(1, ProtectedPrefs.GetInt("FishCatched"));
		// The caught fish, ID 27, goes to bar slot 2, the first slot free after the hook and the
		// rod.
		Assert.Equal(27, GameSession.Get<Slot>("UI/ItemPanel/Slot2").ID);
		Assert.Equal(13, ProtectedPrefs.GetInt("Quest"));
		Assert.Equal(14, ProtectedPrefs.GetInt("NeedQuest"));
		Assert.Null(Thrown("RodFloat(Clone)"));
		Assert.False(fishButton.activeSelf);
	}

	[Fact]
	public void BiteIsLostPastTwentyThreeSeconds()
	{
		var fishButton = CastRod();
		// The bite stays open until some point between 22.4 and 22.6 s. Then the float is removed
		// and the FishButton message shows, with no fish counted.
		GameSession.Wait(22.4f);
		Assert.True(fishButton.activeSelf);
		GameSession.Wait(0.2f);
		Assert.False(fishButton.activeSelf);
		Assert.Null(Thrown("RodFloat(Clone)"));
		Assert.Contains(Localization.GetText("FishButton"), MessageArray.message);
		Assert.Equal(0, ProtectedPrefs.GetInt("FishCatched"));
	}

	[Fact]
	public void CastEndsWhenTheFloatIsFarOrTheRodPutAway()
	{
		var fishButton = CastRod();
		GameSession.Wait(20);
		Assert.True(fishButton.activeSelf);
		// Moving the player 10 units farther from the float ends the cast within one short wait.
		GameSession.Find("Player").transform.position = new Vector3(1, 0.75f, -20);
		GameSession.Wait(0.05f);
		Assert.Null(Thrown("RodFloat(Clone)"));
		Assert.False(fishButton.activeSelf);

		// Switching away and back casts again, and a fresh cast shows no bite; putting the rod
		// away removes the float.
		Inv.ItemPanelSelect(0);
		Inv.ItemPanelSelect(1);
		GameSession.Wait(0.5f);
		Assert.NotNull(Thrown("RodFloat(Clone)"));
		Assert.False(fishButton.activeSelf);
		Inv.ItemPanelSelect(0);
		GameSession.Wait(0.05f);
		Assert.Null(Thrown("RodFloat(Clone)"));
	}
}
