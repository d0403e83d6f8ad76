/*
 * Checks the craft menu built from the crafts list of the Crafting component: its entries and cost
 * labels, and what a craft takes from and gives to the protected prefs and the inventory. It also
 * covers refusals that spend nothing, and the quest, lock panel and bomb changes that some crafts
 * cause. Each test starts on its own empty prefs file.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CraftingTests
{
	static Crafting Crafting => GameSession.Get<Crafting>("GameController");
	static Transform Tools => GameSession.Find("UI/CraftsPanel/ToolsPanel").transform;
	static int[] Prefs(params string[] keys) => keys.Select(ProtectedPrefs.GetInt).ToArray();
	/// <summary>
	/// An occupied slot is one that has a child, and Slot.ID is read only for those slots.
	/// </summary>
	static int PackCount(int id) => GameSession.Find("UI/InventoryPanel/SlotsPanel").transform.Cast<Transform>()
		.Count(s => s.childCount > 0 && s.GetComponent<Slot>().ID == id);

	/// <summary>
	/// Looks through the components, tools and upgrades panels for the entry whose second child
	/// shows the localized name. First throws if no entry matches.
	/// </summary>
	static Transform Panel(string name) => new[] { "Components", "Tools", "Upgrades" }
		.SelectMany(p => GameSession.Find("UI/CraftsPanel/" + p + "Panel").transform.Cast<Transform>())
		.First(c => c.GetChild(1).GetComponent<Text>().text == Localization.GetText(name));

	/// <summary>
	/// Each row under the entry's third child holds a label such as "4 / 2": the stock of a
	/// resource over its cost.
	/// </summary>
	static string[] Labels(Transform panel) => panel.GetChild(2).Cast<Transform>()
		.Select(r => r.GetChild(0).GetComponent<Text>().text).ToArray();

	/// <summary>Taps the craft button of the entry with that name, as the player does in the open craft menu.</summary>
	static void Craft(string name)
	{
		Commands.Run("click UI/ButtonsPanel/CraftsButton");
		// The fourth child of the entry is its craft button.
		Engine.PointerClick(Panel(name).GetChild(3).gameObject);
	}

	[Fact]
	public void MenuShowsEachEntryWithItsCostsAndAnOwnedHammerMovesTheQuest()
	{
		GameSession.Start();
		// global:: is needed because this class's Crafting property hides the Crafting type.
		Assert.Equal(Crafting.crafts.Count(c => c.itemType == global::Crafting.CraftType.TOOLS), Tools.childCount);
		var axe = Tools.GetChild(0);
		Assert.Equal(Localization.GetText("Axe"), axe.GetChild(1).GetComponent<Text>().text);
		Assert.Equal("Axe", axe.GetChild(0).GetComponent<Image>().sprite.name);
		Commands.Run("click UI/ButtonsPanel/CraftsButton");
		Assert.Equal(new[] { "3 / 2", "5 / 2", "5 / 4" }, Labels(axe));

		ProtectedPrefs.SetInt("Hammer", 1);
		GameSession.QuitAndRestart();
		// With a Hammer already owned, the restart builds one tools entry fewer and sets Quest to
		// 5 and NeedQuest to 8.
		Assert.Equal(Crafting.crafts.Count(c => c.itemType == global::Crafting.CraftType.TOOLS) - 1, Tools.childCount);
		Assert.Equal(new[] { 5, 8 }, Prefs("Quest", "NeedQuest"));
	}

	[Fact]
	public void CraftSpendsCostsAndGivesTheItemOnTheFirstCraftOnly()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Metal", 6);
		Craft("Bullets");
		// Metal 6 pays for one Bullets craft at 2, which gives 4 Bullets and leaves 4 Metal. A
		// second craft gives 8 Bullets and leaves 2 Metal, yet only one pack slot, Slot5, which
		// shows 8.
		Assert.Equal(new[] { 4, 4 }, Prefs("Bullets", "Metal"));
		Assert.Equal(new[] { "4 / 2" }, Labels(Panel("Bullets")));
		Craft("Bullets");
		Assert.Equal(new[] { 8, 2 }, Prefs("Bullets", "Metal"));
		Assert.Equal(1, PackCount(61));
		Assert.Equal("8", GameSession.Find("UI/InventoryPanel/SlotsPanel/Slot5").transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

		Craft("Axe");
		Assert.Equal(new[] { 1, 1, 0, 1 }, Prefs("Axe", "Ropes", "Metal", "Wood"));
		Assert.Equal(1, PackCount(2));
	}

	[Fact]
	public void RefusalsSpendNothing()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Metal", 50);
		ProtectedPrefs.SetInt("Antenna", 10);
		ProtectedPrefs.SetInt("Spear", 1);
		ProtectedPrefs.SetInt("BigWood", 1);
		// These tagged objects put a generator and a portal raft in the scene before the crafts
		// are tried.
		new GameObject("Generator").tag = "Generator";
		new GameObject("Portal").tag = "PortalRaft";
		int[] Stock() => Prefs("Leaves", "Ropes", "Metal", "Wood", "BigWood", "Antenna");
		var before = Stock();
		// Cleared so that only the messages from the five crafts below are compared.
		MessageArray.message.Clear();
		Craft("Spear");
		Craft("Portal");
		Craft("Unlocker");
		Craft("Generator");
		Craft("Rifle");
		Assert.Equal(new[] { "HaveOne", "HaveOne", "NoQuest", "HaveOne" }.Select(Localization.GetText), MessageArray.message);
		Assert.Equal(before, Stock());
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Prefs("Spear", "Portal", "Unlocker", "Generator", "Rifle"));
		Assert.Equal(0, PackCount(63));
	}

	[Fact]
	public void HammerGunAndSpearMoveTheGame()
	{
		GameSession.Start();
		Assert.True(GameSession.Find("UI/CraftsPanel/LockPanel").activeSelf);
		ProtectedPrefs.SetInt("Metal", 20);
		ProtectedPrefs.SetInt("Wood", 10);
		Craft("Hammer");
		Assert.False(GameSession.Find("UI/CraftsPanel/LockPanel").activeSelf);
		Assert.Equal(new[] { 5, 8 }, Prefs("Quest", "NeedQuest"));

		ProtectedPrefs.SetInt("Quest", 9);
		Craft("Spear");
		Assert.Equal(new[] { 11, 12 }, Prefs("Quest", "NeedQuest"));

		Craft("Gun");
		// The gun starts the bombs about three seconds later: not yet at 2.9 seconds, but done by
		// 3.1.
		GameSession.Wait(2.9f);
		Assert.False(FloatItemSpawner.isSpawnBomb);
		GameSession.Wait(0.2f);
		Assert.True(FloatItemSpawner.isSpawnBomb);
	}

	[Fact]
	public void GunRebuiltFromTheSaveStartsTheBombs()
	{
		GameSession.Start();
		GameSession.Get<SaveManager>("GameController").CreateNew("Gun", new Vector3(4, 0, 4), Vector3.zero);
		GameSession.QuitAndRestart();
		Assert.NotNull(GameSession.Find("Gun(Clone)|4|0|4"));
		GameSession.Wait(2.9f);
		Assert.False(FloatItemSpawner.isSpawnBomb);
		GameSession.Wait(0.2f);
		Assert.True(FloatItemSpawner.isSpawnBomb);
	}

	[Fact]
	public void UnlockHammerAndRewardCraft()
	{
		GameSession.Start();
		Commands.Run("click UI/ButtonsPanel/CraftsButton");
		Commands.Run("click UI/CraftsPanel/LockPanel/UnlockHammer");
		Assert.Equal(new[] { 1, 3, 2 }, Prefs("Hammer", "Metal", "Wood"));
		Assert.Equal(1, PackCount(1));

		// Reward 9 gives a Rifle and its pack slot, while Metal and Wood stay at 3 and 2.
		Crafting.RewardCraft(9);
		Assert.Equal(new[] { 1, 3, 2, 5 }, Prefs("Rifle", "Metal", "Wood", "BigWood"));
		Assert.Equal(1, PackCount(63));
	}
}
