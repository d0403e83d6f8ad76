/*
 * Checks what is saved and rebuilt across starts: the bar, the backpack and the stats, and the
 * raft blocks that SaveManager keeps under MapBuilds. Saved lists each saved block as name|x|y|z
 * in save order. Built blocks are scene roots named like Floor(Clone)|x|y|z, and Floors counts
 * them. Blocks are also deleted by crowbar, by the DestroyObjects zone and by reaching zero HP.
 * Each deletion must remove the block, its save entry and any state key tied to its position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartAndSaveTests
{
	static SaveManager Sm => GameSession.Get<SaveManager>("GameController");

	static string[] Saved() => Sm.LoadData<Save>("MapBuilds").savedObjects
		.Select(i => i.name + "|" + i.pos[0] + "|" + i.pos[1] + "|" + i.pos[2]).ToArray();

	static int Floors() => Engine.SceneRoots.Count(r => r.name.StartsWith("Floor(Clone)|"));

	// Saves a block the way a placed one is, then starts again so SaveManager builds it.
	static void PlaceAndRestart(string name, Vector3 pos)
	{
		Sm.CreateNew(name, pos, Vector3.zero);
		// PlayerPrefs.Save writes the new entry out before the restart reads it.
		PlayerPrefs.Save();
		GameSession.Restart();
	}

	[Fact]
	public void SecondStartLoadsBarBackpackStatsAndRaft()
	{
		GameSession.Start();
		var inv = GameSession.Get<Inventory>("GameController");
		inv.AddNewToItemsPanel(8, 1);
		inv.AddNewItemInInventory(28, 1);
		GameSession.Get<PlayerStats>("Player").currentHungry = 42;
		Sm.CreateNew("Wall", new Vector3(4, 0, 0), Vector3.zero);

		GameSession.QuitAndRestart();

		Assert.Equal(8, GameSession.Get<Slot>("UI/ItemPanel/Slot1").ID);
		Assert.Equal(28, GameSession.Get<Slot>("UI/InventoryPanel/SlotsPanel/Slot5").ID);
		Assert.Equal(42, GameSession.Get<PlayerStats>("Player").currentHungry);
		Assert.NotNull(GameSession.Find("Wall(Clone)|4|0|0"));
	}

	[Fact]
	public void FirstStartBuildsAndSavesTheRaftOnceAndRestartRebuildsIt()
	{
		GameSession.Start();
		// A first start saves four floors on a 2-unit grid, in this order, and builds them once. A
		// restart rebuilds them without adding more.
		string[] raft = { "Floor|0|0|0", "Floor|2|0|0", "Floor|0|0|2", "Floor|2|0|2" };
		Assert.Equal(raft, Saved());
		Assert.Equal(4, Floors());
		Assert.NotNull(GameSession.Find("Floor(Clone)|2|0|2"));

		GameSession.QuitAndRestart();

		Assert.Equal(raft, Saved());
		Assert.Equal(4, Floors());
	}

	[Fact]
	public void FirstStartWithMapBuildsKeptDoesNotDoubleTheFloors()
	{
		GameSession.Start();
		// Without StartRaft, the start raft is saved again after the kept wall, yet only four
		// floors are built.
		ProtectedPrefs.DeleteKey("StartRaft");
		PlaceAndRestart("Wall", new Vector3(4, 0, 0));

		Assert.Equal(new[] { "Wall|4|0|0", "Floor|0|0|0", "Floor|2|0|0", "Floor|0|0|2", "Floor|2|0|2" }, Saved());
		Assert.Equal(4, Floors());
	}

	[Fact]
	public void RemoveElementRemovesOnlySameNameAndPosition()
	{
		GameSession.Start();
		Sm.CreateNew("Wall", Vector3.zero, Vector3.zero);

		// Only the entry that matches both name and position is removed. The wall at the same
		// position stays, and the other entries keep their order.
		Sm.RemoveElement("Floor(Clone)|0|0|0", Vector3.zero);

		Assert.Equal(new[] { "Floor|2|0|0", "Floor|0|0|2", "Floor|2|0|2", "Wall|0|0|0" }, Saved());
	}

	[Fact]
	public void DeleteNeedsTheCrowbarAndRefundsRemovesAndUnsavesTheBlockInView()
	{
		GameSession.Start();
		GameSession.Find("Player").transform.position = new Vector3(0, 0.75f, 0);
		// Looking straight down from the origin, the camera sees the floor at (0, 0, 0).
		GameSession.Find("Player/MainCamera").transform.rotation = Quaternion.Euler(90, 0, 0);
		// Without the crowbar in hand there is no delete button to press.
		Assert.Null(GameSession.Find("UI/ButtonsPanel/DeleteButton"));
		// Pressing before the crowbar is equipped removes nothing.
		WeaponTests.Press("CrowbarButton");
		Assert.NotNull(GameSession.Find("Floor(Clone)|0|0|0"));
		WeaponTests.Equip(62, "Crowbar");
		int wood = ProtectedPrefs.GetInt("Wood");

		WeaponTests.Press("CrowbarButton");
		GameSession.Wait(0.1f);

		Assert.Null(GameSession.Find("Floor(Clone)|0|0|0"));
		Assert.Equal(new[] { "Floor|2|0|0", "Floor|0|0|2", "Floor|2|0|2" }, Saved());
		// The removed floor refunds 2 wood, with a +2 message.
		Assert.Equal(wood + 2, ProtectedPrefs.GetInt("Wood"));
		Assert.Contains(MessageArray.message, m => m.StartsWith("+2 "));
	}

	[Fact]
	public void DeleteButtonReachesOnlyThreeUnits()
	{
		GameSession.Start();
		WeaponTests.Equip(62, "Crowbar");
		// From a height of 3 the floor below is out of the crowbar's reach, so nothing is removed.
		GameSession.Find("Player").transform.position = new Vector3(0, 3, 0);
		GameSession.Find("Player/MainCamera").transform.rotation = Quaternion.Euler(90, 0, 0);

		WeaponTests.Press("CrowbarButton");
		GameSession.Wait(0.1f);

		Assert.Equal(4, Saved().Length);
		Assert.Equal(4, Floors());
	}

	[Fact]
	public void DestroyObjectsRemovesABlockWithItsSavedState()
	{
		GameSession.Start();
		var pos = new Vector3(6, 0, 0);
		// State keys add the Vector3 text of the block's position to the prefix.
		ProtectedPrefs.SetFloat("CookState" + pos, 0.5f);
		PlaceAndRestart("Cooking", pos);
		var block = GameSession.Find("Cooking(Clone)|6|0|0");

		// Moving a block onto the DestroyObjects object removes it, its save entry and its
		// CookState key.
		block.transform.position = GameSession.Find("DestroyObjects").transform.position;
		GameSession.Wait(0.1f);

		Assert.True(block == null);
		Assert.DoesNotContain("Cooking|6|0|0", Saved());
		Assert.False(ProtectedPrefs.HasKey("CookState" + pos));
	}

	[Fact]
	public void FoundationAtZeroHpLeavesSaveAndTrapDropsProgress()
	{
		GameSession.Start();
		var pos = new Vector3(6, 0, 0);
		ProtectedPrefs.SetFloat("TrapFish" + pos, 0.5f);
		PlaceAndRestart("FishTrap", pos);
		var trap = GameSession.Find("FishTrap(Clone)|6|0|0");

		// Zero HP on the trap's FoundationHP does the same, and also removes its TrapFish key.
		trap.GetComponent<FoundationHP>().HP = 0;
		GameSession.Wait(0.1f);

		Assert.True(trap == null);
		Assert.DoesNotContain("FishTrap|6|0|0", Saved());
		Assert.False(ProtectedPrefs.HasKey("TrapFish" + pos));
	}
}
