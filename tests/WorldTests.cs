using UnityEngine;
using Xunit;

public class WorldTests
{
	static Transform Stand => GameSession.Find("Raft/PalmStand").transform;
	static string TreeKey => "Tree" + Stand.position;
	static PalmTree Tree => Stand.GetChild(1).GetComponent<PalmTree>();

	[Fact]
	public void PalmGrowsResumesDropsCoconutsAndFallsAfterFiveChops()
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

		Tree.treeSpeed = 50f;
		GameSession.Wait(10f);
		Assert.Equal(1f, ProtectedPrefs.GetFloat(TreeKey));
		Assert.NotNull(GameObject.Find("CoconutFruit(Clone)"));

		// Five axe chops at the trunk, 1 ahead of the camera.
		var tree = Tree;
		tree.transform.position = new Vector3(1, 0, 2);
		WeaponTests.Equip(2, "Axe");
		for (int i = 0; i < 4; i++) WeaponTests.Press("AxeButton");
		Assert.Equal("Tree", tree.tag);
		Assert.NotNull(GameObject.Find("WoodSparks(Clone)"));
		GameSession.Wait(0.6f);
		Assert.Null(GameObject.Find("WoodSparks(Clone)"));
		WeaponTests.Press("AxeButton");
		Assert.Equal("TreeItem", tree.tag);
		Assert.True(tree.GetComponent<Float>().enabled);
		Assert.Equal("Coconut", GameObject.Find("CoconutFruit(Clone)").tag);
		GameSession.Wait(5.1f);
		Assert.True(tree == null);
		Assert.True(Tree.transform.localScale.y < 0.01f);
		Assert.Equal(0f, ProtectedPrefs.GetFloat(TreeKey));
	}

	[Fact]
	public void PortalsSendThePlayerBetweenRaftAndIsland()
	{
		GameSession.Start();
		var player = GameSession.Find("Player").transform;
		var spawn = GameSession.Find("Island/IslandPortal");
		var raftPortal = GameSession.Find("Raft/Portal");
		Assert.True(spawn.activeSelf);
		player.position = raftPortal.transform.position + new Vector3(0, 0, 2);
		GameSession.Wait(0.1f);
		Assert.Equal(spawn.transform.position, player.position);
		player.position = spawn.transform.position + new Vector3(0, 0, 2);
		GameSession.Wait(0.1f);
		Assert.Equal(raftPortal.transform.position, player.position);
		Object.Destroy(raftPortal);
		GameSession.Wait(0.1f);
		Assert.False(spawn.activeSelf);
	}

	[Fact]
	public void PierFindsTheBoat()
	{
		GameSession.Start();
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
		Assert.InRange(rain.position.x, 2f, 10f);
		Assert.Equal(10f, rain.position.y, 1);

		var roll = GameSession.Find("UI/Cases/Roll").transform;
		Engine.PointerClick(GameSession.Find("UI/Cases/StartRoll"));
		GameSession.Wait(1f);
		Assert.True(roll.localPosition.x > 500f);
	}
}
