/*
 * Checks the inventory: the starter kit, adding and removing items on the six-slot bar and the
 * 20-slot backpack, saving them, and dragging between slots. It also checks what tapping a bar
 * item does: fill and drink a bottle, eat, equip a tool or start building. Slots are reached by
 * the UI path of their index, and Id returns -1 for a slot with no child, which tells empty slots
 * from filled ones. Taps and drags go through Commands.Run text commands. Other steps call
 * Inventory methods directly, or set a ProtectedPrefs count before adding the matching item.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	static Inventory Inv => GameSession.Get<Inventory>("GameController");
	static PlayerStats Stats => GameSession.Get<PlayerStats>("Player");
	static Transform Bar(int i) => GameSession.Find("UI/ItemPanel/Slot" + i).transform;
	static Transform Pack(int i) => GameSession.Find("UI/InventoryPanel/SlotsPanel/Slot" + i).transform;
	static int Id(Transform slot) => slot.childCount > 0 ? slot.GetComponent<Slot>().ID : -1;
	static bool OnBar(int id) => Enumerable.Range(0, 6).Any(i => Id(Bar(i)) == id);
	static bool Active(string path) => GameSession.Find(path).activeSelf;
	static void Tap(int slot) => Commands.Run("click UI/ItemPanel/Slot" + slot);

	[Fact]
	public void FirstStartGivesHookAndStarterKit()
	{
		GameSession.Start();
		Assert.Equal(0, Id(Bar(0)));
		// A first start gives 20 leaves, 5 wood, 5 big wood, 5 metal and 3 ropes. The backpack
		// holds IDs 3, 4, 5, 7 and 9, with slot 5 left empty.
		Assert.Equal(new[] { 20, 5, 5, 5, 3 }, new[] { "Leaves", "Wood", "BigWood", "Metal", "Ropes" }.Select(ProtectedPrefs.GetInt));
		Assert.Equal(new[] { 3, 4, 5, 7, 9, -1 }, Enumerable.Range(0, 6).Select(i => Id(Pack(i))));
	}

	[Fact]
	public void ItemsAreAddedRemovedAndSaved()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Fish", 2);
		// Item 28 lands in the first free bar slot, slot 1, and in the first free backpack slot,
		// slot 5.
		Assert.True(Inv.AddNewToItemsPanel(28, 1));
		Inv.AddNewItemInInventory(28, 1);
		Assert.Equal(28, Id(Bar(1)));
		Assert.Equal(28, Id(Pack(5)));
		// The backpack key Inventory5 only appears after a wait of just over 5 s.
		GameSession.Wait(5.1f);
		Assert.Equal(28, ProtectedPrefs.GetInt("Inventory5"));

		// Removing by ID clears the item from both the bar and the backpack and deletes its saved
		// key.
		Inv.RemoveItem(28);
		GameSession.Wait(0.05f);
		Assert.Equal(-1, Id(Bar(1)));
		Assert.Equal(-1, Id(Pack(5)));
		Assert.False(ProtectedPrefs.HasKey("Inventory5"));
	}

	[Fact]
	public void FullBackpackAddsNothingAndThrowsNothing()
	{
		GameSession.Start();
		// Five starter items plus 16 more makes 21 items for 20 slots. The 15th add fills slot 19,
		// and the 16th must be dropped without an exception.
		for (int i = 0; i < 16; i++) Inv.AddNewItemInInventory(3, 1);
		Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(1, Pack(i).childCount));
		Assert.Equal(3, Id(Pack(19)));
	}

	[Fact]
	public void DragMovesSwapsAndDisabledSlotRefuses()
	{
		GameSession.Start();
		Commands.Run("click UI/ButtonsPanel/InventoryButton");
		string P(int i) => "UI/InventoryPanel/SlotsPanel/Slot" + i;
		// Dragging slot 0 to empty slot 7 moves the item, and dragging slot 7 to filled slot 1
		// swaps IDs 3 and 4. A disabled target leaves both slots as they were.
		Commands.Run("drag " + P(0) + " " + P(7));
		Assert.Equal(new[] { -1, 3 }, new[] { Id(Pack(0)), Id(Pack(7)) });
		Commands.Run("drag " + P(7) + " " + P(1));
		Assert.Equal(new[] { 3, 4 }, new[] { Id(Pack(1)), Id(Pack(7)) });
		Pack(2).GetComponent<Slot>().enabled = false;
		Commands.Run("drag " + P(1) + " " + P(2));
		Assert.Equal(new[] { 3, 5 }, new[] { Id(Pack(1)), Id(Pack(2)) });
	}

	[Fact]
	public void BottleIsFilledFromTheSeaAndDrunk()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Quest", 5);
		ProtectedPrefs.SetInt("WaterBob", 1);
		Inv.AddNewToItemsPanel(10, 1);
		// Standing at sea level away from the raft and looking straight down lets the empty
		// bottle, ID 10, be filled.
		Commands.Run("move Player -10 0.75 -10");
		Commands.Run("turn Player/MainCamera 90 0 0");
		Tap(1);
		// Filling turns bottle 10 into sea water, ID 25, and moves the quest from 5 to 8.
		Assert.Equal(new[] { 0, 1, 8 }, new[] { "WaterBob", "WaterSea", "Quest" }.Select(ProtectedPrefs.GetInt));
		Assert.True(OnBar(25));
		Assert.False(OnBar(10));

		ProtectedPrefs.SetInt("WaterClear", 1);
		Inv.AddNewToItemsPanel(26, 1);
		Stats.currentThirst = 50;
		Tap(1);
		// Drinking clear water, ID 26, adds 40 thirst (50 to 90), gives the empty bottle back and
		// moves the quest to 9.
		Assert.Equal(90, Stats.currentThirst);
		Assert.Equal(new[] { 1, 0, 9 }, new[] { "WaterBob", "WaterClear", "Quest" }.Select(ProtectedPrefs.GetInt));
		Assert.True(OnBar(10));
		Assert.False(OnBar(26));
	}

	[Fact]
	public void BarItemsEquipToolsAndStartBuilding()
	{
		GameSession.Start();
		// Each tap selects a bar slot. The hook shows its button, the axe (ID 2) replaces it, and
		// the hammer (ID 13) starts building and shows its hand object.
		Tap(0);
		Assert.True(Active("UI/ButtonsPanel/HookButton"));
		Inv.AddNewToItemsPanel(2, 1);
		Tap(1);
		Assert.False(Active("UI/ButtonsPanel/HookButton"));
		Assert.True(Active("UI/ButtonsPanel/AxeButton"));
		Inv.AddNewToItemsPanel(13, 1);
		Tap(2);
		GameSession.Wait(0.05f);
		Assert.True(Building.isBuilding);
		Assert.False(Active("UI/ButtonsPanel/AxeButton"));
		Assert.True(Active("Player/MainCamera/Hands/HammerObject"));
		Assert.True(Active("UI/ButtonsPanel/HammerButton"));
	}

	[Fact]
	public void EatingStopsAt90HungerAndTheLastUnitRemovesItsItem()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Potato", 2);
		Inv.AddNewToItemsPanel(8, 1);
		Stats.currentHungry = 90;
		// At 90 hunger the potato is refused with the Hungry message and its count of 2 stays.
		// From 50, two taps end at 60 and use both units, which deletes the key and empties the
		// slot.
		Tap(1);
		Assert.Equal(2, ProtectedPrefs.GetInt("Potato"));
		Assert.Equal(Localization.GetText("Hungry"), MessageArray.message.Last());
		Stats.currentHungry = 50;
		Tap(1);
		Tap(1);
		Assert.Equal(60, Stats.currentHungry);
		Assert.False(ProtectedPrefs.HasKey("Potato"));
		Assert.Equal(-1, Id(Bar(1)));
	}

	[Fact]
	public void InTheWaterAnItemOnlySaysCantUse()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Potato", 1);
		Inv.AddNewToItemsPanel(8, 1);
		// A y of -1 puts the player in the water, where tapping either the hook or the potato only
		// adds CantUse and changes nothing.
		Commands.Run("move Player -10 -1 -10");
		GameSession.Wait(0.05f);
		Stats.currentHungry = 50;
		// Clearing the list first lets it be compared whole with the two expected entries.
		MessageArray.message.Clear();
		Tap(0);
		Tap(1);
		Assert.Equal(new[] { "CantUse", "CantUse" }.Select(Localization.GetText), MessageArray.message);
		Assert.Equal(1, ProtectedPrefs.GetInt("Potato"));
		Assert.Equal(50, Stats.currentHungry);
		Assert.False(Active("UI/ButtonsPanel/HookButton"));
	}

	[Fact]
	public void PanelsOpenAndClose()
	{
		GameSession.Start();
		// Each panel hides parts of the HUD while open and brings them back on close. Pause also
		// sets the time scale to 0, and resume sets it back to 1.
		Commands.Run("click UI/ButtonsPanel/InventoryButton");
		Assert.True(Active("UI/InventoryPanel"));
		Assert.False(Active("UI/ButtonsPanel") || Active("UI/StatsPanel"));
		Commands.Run("click UI/InventoryPanel/CloseButton");
		Assert.False(Active("UI/InventoryPanel"));
		Assert.True(Active("UI/ButtonsPanel") && Active("UI/StatsPanel"));
		Commands.Run("click UI/ButtonsPanel/CraftsButton");
		Assert.True(Active("UI/CraftsPanel"));
		Assert.False(Active("UI/ItemPanel") || Active("UI/ButtonsPanel"));
		Commands.Run("click UI/CraftsPanel/CloseButton");
		Assert.False(Active("UI/CraftsPanel"));
		Assert.True(Active("UI/ItemPanel") && Active("UI/ButtonsPanel"));
		Commands.Run("click UI/ButtonsPanel/StoreButton");
		Assert.True(Active("UI/StorePanel"));
		Commands.Run("click UI/StorePanel/CloseButton");
		Assert.False(Active("UI/StorePanel"));
		Commands.Run("click UI/ButtonsPanel/PauseButton");
		Assert.True(Active("UI/PausePanel") && GameSession.Get<GameMenu>("UI").pause);
		Assert.Equal(0, Time.timeScale);
		Commands.Run("click UI/PausePanel/ResumeButton");
		Assert.False(Active("UI/PausePanel") || GameSession.Get<GameMenu>("UI").pause);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AddHookOnlyWithoutOneAndBoatShowsPaddles()
	{
		GameSession.Start();
		Commands.Run("click UI/ButtonsPanel/InventoryButton");
		// With the hook already on the bar, Add Hook refuses with HaveOne and adds nothing. Once
		// the hook is removed, it is added back to slot 0.
		Commands.Run("click UI/InventoryPanel/AddHookButton");
		Assert.Equal(-1, Id(Bar(1)));
		Assert.Equal(Localization.GetText("HaveOne"), MessageArray.message.Last());
		Inv.RemoveItem(0);
		GameSession.Wait(0.05f);
		Commands.Run("click UI/InventoryPanel/AddHookButton");
		Assert.Equal(0, Id(Bar(0)));

		Commands.Run("click UI/InventoryPanel/CloseButton");
		// The boat button shows both paddles in the hands and switches the player's animation
		// state to Boat.
		Commands.Run("click UI/ButtonsPanel/BoatButton");
		Assert.True(Active("Player/MainCamera/Hands/BoatL") && Active("Player/MainCamera/Hands/BoatR"));
		Assert.Equal("Boat", GameSession.Get<AnimationManager>("Player").animationState);
	}
}
