/*
 * Checks the build preview that appears when a building piece is selected on the item bar. The
 * tests cover its green or red colour at a given camera pitch, whether it may be placed, and that
 * a placed piece is saved and rebuilt after a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests
{
	static Inventory Inv => GameSession.Get<Inventory>("GameController");
	static GameObject Root(string name) => Engine.SceneRoots.FirstOrDefault(r => r.name == name);

	/// <summary>A first start with the piece of item id on bar slot 1, held at the given camera pitch.</summary>
	static PreviewObject Aim(int id, string piece, float pitch, int count = 2)
	{
		GameSession.Start();
		ProtectedPrefs.SetInt(piece, count);
		Inv.AddNewToItemsPanel(id, 1);
		// Only the pitch moves the preview. The tests read 25 as a free spot for a floor at 0,0,4
		// and 60 as a red one.
		GameSession.Find("Player/MainCamera").transform.localEulerAngles = new Vector3(pitch, 0, 0);
		Inv.ItemPanelSelect(1);
		GameSession.Wait(0.2f);
		return Root(piece + "(Clone)").GetComponent<PreviewObject>();
	}

	static string Colour(PreviewObject p) => p.graphics.GetChild(0).GetComponent<Renderer>().material.name;

	[Fact]
	public void HammerPlacesTheBlockOnGreenAndItIsRebuiltAfterRestart()
	{
		var preview = Aim(13, "Floor", 25);
		Assert.Equal("PreviewGreen", Colour(preview));
		Engine.PointerClick(GameSession.Find("UI/ButtonsPanel/HammerButton"));
		// The placed root's name carries its position as x|y|z, here 0,0,4. The count of Floor
		// pieces drops from 2 to 1.
		Assert.NotNull(Root("Floor(Clone)|0|0|4"));
		Assert.Equal(1, ProtectedPrefs.GetInt("Floor"));

		GameSession.QuitAndRestart();
		Assert.NotNull(Root("Floor(Clone)|0|0|4"));
	}

	[Fact]
	public void RedPreviewOrNoPieceLeftPlacesNothing()
	{
		var preview = Aim(13, "Floor", 60);
		Assert.Equal("PreviewRed", Colour(preview));
		GameSession.Get<Building>("Player").BuildButton();
		Assert.Equal(2, ProtectedPrefs.GetInt("Floor"));

		// A fresh start with no Floor pieces, aimed at the green spot, still places nothing.
		Aim(13, "Floor", 25, 0);
		GameSession.Get<Building>("Player").BuildButton();
		Assert.Null(Root("Floor(Clone)|0|0|4"));
	}

	[Fact]
	public void FoundationNeedsWaterAndNothingOverlapping()
	{
		Assert.False(Aim(13, "Floor", -30).isBuildable);
	}

	[Fact]
	public void WallNeedsANeighbour()
	{
		Assert.True(Aim(17, "Wall", 60).isBuildable);
		Assert.False(Aim(17, "Wall", 10).isBuildable);
	}

	[Fact]
	public void FenceNeedsExactlyOneOverlap()
	{
		var fence = Aim(16, "Fence", 60);
		Assert.True(fence.isBuildable);
		// A wall dropped on the fence's own spot adds a second overlap. After a short wait, the
		// fence is no longer buildable.
		Object.Instantiate(Resources.Load("Prefabs/Wall"), fence.transform.position, Quaternion.identity);
		GameSession.Wait(0.1f);
		Assert.False(fence.isBuildable);
		Assert.False(Aim(16, "Fence", 25).isBuildable);
	}
}
