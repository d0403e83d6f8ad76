/*
 * Checks picking up floating items: a potato caught on the thrown hook and reeled in, and a pick
 * button shown only while a floating item is near the player. Scene roots are searched by name or
 * by their Float component. Destroyed objects are checked with == null, which Unity's overloaded
 * equality treats as null after Destroy.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickUpTests
{
	static GameObject HookButton => GameSession.Find("UI/ButtonsPanel/HookButton");
	static GameObject PickButton => GameSession.Find("UI/ButtonsPanel/PickButton");

	static Transform Root(string name) => Engine.SceneRoots.FirstOrDefault(r => r.name == name)?.transform;

	[Fact]
	public void HookedItemIsReeledInAndPicked()
	{
		GameSession.Start();
		var spawner = GameSession.Get<FloatItemSpawner>("FloatItemSpawner");
		// Only potatoes are left to spawn, so the potato found by name is the spawned one.
		spawner.floatItems = spawner.floatItems.Where(item => item.name == "Potato").ToArray();
		Engine.PointerClick(GameSession.Find("UI/ItemPanel/Slot0"));
		Engine.PointerDown(HookButton);
		GameSession.Wait(1);
		Engine.PointerUp(HookButton);
		GameSession.Wait(3);
		var hook = Root("HookThrown(Clone)");
		var potato = Root("Potato(Clone)");
		Assert.False(PickButton.activeSelf);

		// The sea brings the potato onto the hook, and the reel-in brings both to the player.
		potato.position = hook.position;
		GameSession.Wait(0.1f);
		Engine.PointerDown(HookButton);
		GameSession.Wait(3);
		Engine.PointerUp(HookButton);
		// The reeled-in hook is gone, and the potato it carried is now within reach.
		Assert.True(hook == null);
		Assert.True(PickButton.activeSelf);

		Engine.PointerClick(PickButton);
		GameSession.Wait(0.05f);
		Assert.True(potato == null);
		Assert.False(PickButton.activeSelf);
		// Picking destroys the potato, counts one, puts ID 8 on bar slot 1 and shows a +1 message.
		Assert.Equal(1, ProtectedPrefs.GetInt("Potato"));
		Assert.Equal(8, GameSession.Get<Slot>("UI/ItemPanel/Slot1").item.ID);
		Assert.Contains("+1 " + Localization.GetText("Potato"), MessageArray.message);
	}

	[Fact]
	public void PickButtonShowsOnlyWhileAnItemIsInReach()
	{
		GameSession.Start();
		GameSession.Wait(4);
		// After 4 s exactly one floating item is expected, since Single throws otherwise.
		var item = Engine.SceneRoots.Single(r => r.GetComponent<Float>() != null).transform;
		Assert.False(PickButton.activeSelf);

		// At (1, 0, 2) the item is within reach; at z 10 it is not.
		item.position = new Vector3(1, 0, 2);
		GameSession.Wait(0.1f);
		Assert.True(PickButton.activeSelf);
		item.position = new Vector3(1, 0, 10);
		GameSession.Wait(0.1f);
		Assert.False(PickButton.activeSelf);
	}
}
