/*
 * Checks world objects through the running game: the raft-stand palm growing, saving its growth,
 * being chopped and picked; a crafted portal linking raft and island; the pier's boat finder; rain
 * following the player; and the case roll moving. Stand, TreeKey and Tree are read again on each
 * access. After a restart or a felling, they point at the stand's current child and its
 * saved-growth key.
 */
using Example;
using UnityEngine;
using Xunit;

public class WorldTests
{
	static Transform Stand => GameSession.Find("Raft/PalmStand").transform;
	/// <summary>
	/// The key joins "Tree" with the stand's position text, so it changes if the stand moves.
	/// </summary>
	static string TreeKey => "Tree" + Stand.position;
	/// <summary>
	/// Tree reads the stand's second child. The test asserts two children before and after a
	/// restart, so a duplicate tree would show up.
	/// </summary>
	static PalmTree Tree => Stand.GetChild(1).GetComponent<PalmTree>();

	[Fact]
	public void PalmGrowsResumesDropsCoconutsFallsAfterFiveChopsAndIsPickedAsALog()
	{
		GameSession.Start();
		Assert.Equal(2, Stand.childCount);
		Assert.Equal(0.1f, Tree.transform.localScale.y, 3);
		GameSession.Wait(10f);
		float grown = Tree.transform.localScale.y;
		Assert.True(grown > 0.1f);
		// The restart resumes the saved scale in one tree, not a new one.
		GameSession.QuitAndRestart();
		GameSession.Wait(0.05f);
		Assert.Equal(2, Stand.childCount);
		Assert.Equal(grown, Tree.transform.localScale.y, 2);

		// Raising the growth speed brings the saved growth to 1 within 10 s, and by then a coconut
		// has appeared.
		Tree.treeSpeed = 50f;
		GameSession.Wait(10f);
		Assert.Equal(1f, ProtectedPrefs.GetFloat(TreeKey));
		Assert.NotNull(GameObject.Find("CoconutFruit(Clone)"));

		// Five axe chops at the trunk, 1 ahead of the camera.
		var tree = Tree;
		tree.transform.position = new Vector3(1, 0, 2);
		WeaponTests.Equip(2, "Axe");
		// The first four chops leave the tree standing and spawn wood sparks that are gone within
		// 0.6 s. The fifth chop fells it.
		for (int i = 0; i < 4; i++) WeaponTests.Press("AxeButton");
		Assert.Equal("Tree", tree.tag);
		Assert.NotNull(GameObject.Find("WoodSparks(Clone)"));
		GameSession.Wait(0.6f);
		Assert.Null(GameObject.Find("WoodSparks(Clone)"));
		WeaponTests.Press("AxeButton");
		// Once felled, the palm is retagged as an item and starts floating, and the coconut takes
		// the Coconut tag.
		Assert.Equal("TreeItem", tree.tag);
		Assert.True(tree.GetComponent<Float>().enabled);
		Assert.Equal("Coconut", GameObject.Find("CoconutFruit(Clone)").tag);
		// The felled palm floats until it is picked: a log, and its stand grows a new tree.
		GameSession.Wait(5.1f);
		Assert.True(tree != null);
		// Picked from where the player chopped it; a coconut dropped within reach may be picked first.
		for (int i = 0; i < 3 && tree != null; i++) Engine.PointerClick(GameSession.Find("UI/ButtonsPanel/PickButton"));
		Assert.True(tree == null);
		// Picking the log gives 6 BigWood. The stand then holds a new tree at near zero scale, and
		// the saved growth is reset to 0.
		Assert.Equal(6, ProtectedPrefs.GetInt("BigWood"));
		Assert.True(Tree.transform.localScale.y < 0.01f);
		Assert.Equal(0f, ProtectedPrefs.GetFloat(TreeKey));
	}

	[Fact]
	public void BuiltPortalShowsTheIslandsAndSendsThePlayerBetweenThem()
	{
		GameSession.Start();
		// Materials are written to the prefs and the game is restarted, so the new session starts
		// with them.
		ProtectedPrefs.SetInt("Hammer", 1);
		ProtectedPrefs.SetInt("Metal", 10);
		ProtectedPrefs.SetInt("Antenna", 3);
		GameSession.QuitAndRestart();
		var spawn = GameSession.Find("Island/IslandPortal");
		Assert.False(spawn.activeSelf);
		// The Portal is the fifteenth upgrade; crafted, it goes to the backpack, then to the bar.
		Commands.Run("click UI/ButtonsPanel/CraftsButton");
		Commands.Run("click UI/CraftsPanel/UpgradesPanel/CraftItem(Clone)[14]/CraftButton");
		Commands.Run("click UI/CraftsPanel/CloseButton");
		Commands.Run("click UI/ButtonsPanel/InventoryButton");
		Commands.Run("drag UI/InventoryPanel/SlotsPanel/Slot5 UI/ItemPanel/Slot1");
		Commands.Run("click UI/InventoryPanel/CloseButton");
		// Pitching the camera down 50 degrees aims it at the raft below, where the hammer places
		// the portal.
		GameSession.Find("Player/MainCamera").transform.localEulerAngles = new Vector3(50, 0, 0);
		Commands.Run("click UI/ItemPanel/Slot1");
		GameSession.Wait(0.2f);
		Commands.Run("click UI/ButtonsPanel/HammerButton");
		var raftPortal = GameSession.Find("Portal(Clone)|0|0.6|2");
		// Building the raft portal activates the island portal.
		Assert.True(spawn.activeSelf);

		var player = GameSession.Find("Player").transform;
		// Standing 2 in front of either portal sends the player to the position of the other one.
		player.position = raftPortal.transform.position + new Vector3(0, 0, 2);
		GameSession.Wait(0.1f);
		Assert.Equal(spawn.transform.position, player.position);
		player.position = spawn.transform.position + new Vector3(0, 0, 2);
		GameSession.Wait(0.1f);
		Assert.Equal(raftPortal.transform.position, player.position);
		// Destroying the raft portal switches the island portal off again.
		Object.Destroy(raftPortal);
		GameSession.Wait(0.1f);
		Assert.False(spawn.activeSelf);
	}

	[Fact]
	public void PierFindsTheBoat()
	{
		GameSession.Start();
		// The boat finder moves the boat onto its pier place and hides the no-boat sign.
		Engine.PointerClick(GameSession.Find("Raft/Pier/Sign/BoatFind"));
		Assert.Equal(GameSession.Find("Raft/Pier/PlaceBoat").transform.position, GameSession.Find("Raft/Boat").transform.position);
		Assert.False(GameSession.Find("Raft/Pier/Sign/NoBoat").activeSelf);
	}

	[Fact]
	public void RainFollowsAndRollMoves()
	{
		GameSession.Start();
		var rain = GameSession.Find("Rain").transform;
		GameSession.Find("Player").transform.position = new Vector3(11, 0.75f, 1);
		GameSession.Wait(1f);
		// With the player at x 11, the rain moves toward it within a second, landing between 2 and
		// 10, and stays at height 10.
		Assert.InRange(rain.position.x, 2f, 10f);
		Assert.Equal(10f, rain.position.y, 1);

		var roll = GameSession.Find("UI/Cases/Roll").transform;
		// Starting the roll slides it more than 500 to the right within a second.
		Engine.PointerClick(GameSession.Find("UI/Cases/StartRoll"));
		GameSession.Wait(1f);
		Assert.True(roll.localPosition.x > 500f);
	}
}
