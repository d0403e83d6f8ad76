/*
 * Drives the running game through its UI to check weapon behaviour. Each test starts a session,
 * equips a tool with Equip, places targets along the camera's line with Ahead, taps a weapon
 * button with Press, and then asserts health, ammunition and spawned effects. Equip and Press are
 * internal, so other test classes reuse them. Inventory and PlayerStats are looked up again on
 * each access, so they follow the objects of the current session.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests
{
	static Inventory Inv => GameSession.Get<Inventory>("GameController");
	static PlayerStats Stats => GameSession.Get<PlayerStats>("Player");

	// Puts the tool on the first free bar slot (the hook holds slot 0) and taps it.
	internal static void Equip(int id, string key, int count = 1)
	{
		var bar = GameSession.Find("UI/ItemPanel").transform;
		// First throws if every bar slot already holds an item, so a test can equip only as many
		// tools as there are free slots.
		int slot = Enumerable.Range(0, bar.childCount).First(i => bar.GetChild(i).childCount == 0);
		ProtectedPrefs.SetInt(key, count);
		Inv.AddNewToItemsPanel(id, count);
		Inv.ItemPanelSelect(slot);
		// The short wait lets the game run before a button is pressed, so the selection is in
		// effect.
		GameSession.Wait(0.05f);
	}

	// Taps a button of the buttons panel, as the player does.
	internal static void Press(string button) => Engine.PointerClick(GameSession.Find("UI/ButtonsPanel/" + button));

	// Places an object ahead of the camera (it looks along +z from (1, 1.35, 1)).
	static void Ahead(string path, float z) => GameSession.Find(path).transform.position = new Vector3(1, 1.35f, 1 + z);

	[Fact]
	public void SpearHitsSharkBeforeAnimalThenAnimalThenAxe()
	{
		GameSession.Start();
		var animal = GameSession.Get<AnimalAI>("Island/Animal");
		Equip(11, "Spear");
		Ahead("Island/Animal", 1f);
		Ahead("Shark", 3f);
		// With the animal 1 ahead and the shark 3 ahead, the spear strikes the shark. The shark
		// drops to 85 while the animal stays at 100.
		Press("SpearButton");
		Assert.Equal(85, SharkAI.health);
		Assert.Equal(100, animal.health);
		Assert.NotNull(GameSession.Find("Blood(Clone)"));

		// Moving the shark to 8 ahead takes it out of the spear's path, so the next thrust reaches
		// the animal, 100 to 85.
		Ahead("Shark", 8f);
		Press("SpearButton");
		Assert.Equal(85, animal.health);

		Equip(2, "Axe");
		// The axe takes 8 from the animal, 85 to 77. With the shark back at 3, it takes the same 8
		// from the shark, 85 to 77.
		Press("AxeButton");
		Assert.Equal(77, animal.health);
		Ahead("Shark", 3f);
		Press("AxeButton");
		Assert.Equal(77, SharkAI.health);
	}

	[Fact]
	public void RifleCostsTwoBulletsWaitsThreeSecondsAndNeedsTwo()
	{
		GameSession.Start();
		Equip(63, "Rifle");
		ProtectedPrefs.SetInt("Bullets", 5);
		Inv.AddNewToItemsPanel(61, 5);
		Ahead("Shark", 5f);
		Ahead("Island/Animal", 20f);
		// One shot spends two bullets, 5 to 3, and leaves the shark at 50.
		Press("RifleButton");
		Assert.Equal(3, ProtectedPrefs.GetInt("Bullets"));
		Assert.Equal(50, SharkAI.health);

		// At 2.5 s after the shot the rifle does not fire, and no bullet is spent.
		GameSession.Wait(2.5f);
		Press("RifleButton");
		Assert.Equal(3, ProtectedPrefs.GetInt("Bullets"));

		// With the shark moved out to 60 and 3.1 s passed, the shot spends 3 to 1 and reaches the
		// animal at 20, leaving it at 50.
		Ahead("Shark", 60f);
		GameSession.Wait(0.6f);
		Press("RifleButton");
		Assert.Equal(1, ProtectedPrefs.GetInt("Bullets"));
		Assert.Equal(50, GameSession.Get<AnimalAI>("Island/Animal").health);

		// One bullet is below the two a shot costs, so the press spends nothing.
		GameSession.Wait(3.1f);
		Press("RifleButton");
		Assert.Equal(1, ProtectedPrefs.GetInt("Bullets"));
	}

	[Fact]
	public void LastTwoBulletsTakeTheItemAndAShotBurstsABomb()
	{
		GameSession.Start();
		Equip(63, "Rifle");
		ProtectedPrefs.SetInt("Bullets", 2);
		Inv.AddNewToItemsPanel(61, 2);
		var bomb = Object.Instantiate(GameSession.Get<FloatItemSpawner>("FloatItemSpawner").waterBomb);
		bomb.transform.position = new Vector3(1, 1.35f, 6);
		Press("RifleButton");
		GameSession.Wait(0.05f);
		// Spending the last two bullets removes the Bullets key and the bar entry for item 61.
		Assert.False(ProtectedPrefs.HasKey("Bullets"));
		Assert.Null(Inv.dHandler[61]);
		// The shot sets off the bomb's effect, and the bomb object is gone 1.5 s later.
		Assert.True(bomb.transform.Find("BombFx").gameObject.activeSelf);
		GameSession.Wait(1.5f);
		Assert.True(bomb == null);
	}

	[Fact]
	public void BombsHitPlayerAndFoundation()
	{
		GameSession.Start();
		var cam = GameSession.Find("Player/MainCamera").transform;
		var rest = cam.localPosition;
		Stats.currentHealth = 100;
		Stats.currentHungry = 50;
		var bomb = Object.Instantiate(GameSession.Get<FloatItemSpawner>("FloatItemSpawner").waterBomb);
		bomb.transform.position = GameSession.Find("Player").transform.position;
		GameSession.Wait(0.1f);
		// A bomb at the player's position takes 45 health, 100 to 55, and moves the camera off its
		// rest position.
		Assert.Equal(55, Stats.currentHealth);
		Assert.NotEqual(rest, cam.localPosition);
		GameSession.Wait(1.5f);
		Assert.True(bomb == null);

		var trap = GameSession.Find("Raft/FishTrap");
		var second = Object.Instantiate(GameSession.Get<FloatItemSpawner>("FloatItemSpawner").waterBomb);
		second.transform.position = trap.transform.position;
		GameSession.Wait(0.1f);
		// A bomb at the fish trap destroys the trap.
		Assert.True(trap == null);
	}

	[Fact]
	public void DefenseTrapTakesTenAtEachEntry()
	{
		GameSession.Start();
		var player = GameSession.Find("Player").transform;
		var splat = GameSession.Get<Image>("UI/BloodSplat/Splat0");
		Stats.currentHealth = 100;
		Stats.currentHungry = 50;
		player.position = GameSession.Find("Raft/Defense").transform.position + new Vector3(0, 0.75f, 0);
		GameSession.Wait(0.1f);
		// Entering the trap takes 10 health and shows the blood splat. Staying another second
		// takes nothing more, and the splat is hidden again.
		Assert.Equal(90, Stats.currentHealth);
		Assert.True(splat.enabled);
		GameSession.Wait(1f);
		Assert.Equal(90, Stats.currentHealth);
		Assert.False(splat.enabled);
		// Leaving to (1, 0.75, 1) and entering again counts as a new entry, 90 to 80.
		player.position = new Vector3(1, 0.75f, 1);
		GameSession.Wait(0.1f);
		player.position = GameSession.Find("Raft/Defense").transform.position + new Vector3(0, 0.75f, 0);
		GameSession.Wait(0.1f);
		Assert.Equal(80, Stats.currentHealth);
	}
}
