/*
 * Checks the raft stations: cooking, mill, sawmill, water filter and fish trap. Drop sets an item
 * count, puts that many on the bar and drags the item onto a station's slot. Take drags the
 * finished product to bar slot 5. Each station's progress is kept in ProtectedPrefs under a prefix
 * plus the station's position text, which State reads. The station's Progress image shows that
 * progress as a fill.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StationTests
{
	static int N(string key) => ProtectedPrefs.GetInt(key);
	static float State(string key, string station) => ProtectedPrefs.GetFloat(key + GameSession.Find("Raft/" + station).transform.position);
	static Transform Slot(string station) => GameSession.Find("Raft/" + station + "/Panel/Slot").transform;
	static float Fill(string station) => GameSession.Get<Image>("Raft/" + station + "/Panel/Progress").fillAmount;

	static GameObject Item(string key)
	{
		// Returns the first bar item whose object is named key plus "(Clone)", or null when there
		// is none.
		foreach (Transform s in GameSession.Find("UI/ItemPanel").transform)
			if (s.childCount > 0 && s.GetChild(0).name == key + "(Clone)") return s.GetChild(0).gameObject;
		return null;
	}

	/// <summary>Puts n of the item on the bar and drops it on the station's slot.</summary>
	static void Drop(int id, string key, int n, string station)
	{
		ProtectedPrefs.SetInt(key, n);
		GameSession.Get<Inventory>("GameController").AddNewToItemsPanel(id, n);
		Engine.Drag(Item(key), Slot(station).gameObject);
		GameSession.Wait(0.05f);
	}

	static void Take(string station) => Engine.Drag(Slot(station).GetChild(0).gameObject, GameSession.Find("UI/ItemPanel/Slot5"));

	[Fact]
	public void CookingCooksFishAndHandsItOutWhenTheNextRawFishGoesIn()
	{
		GameSession.Start();
		Drop(27, "FishCatched", 2, "Cooking");
		// Putting in two raw fish leaves one, lights the fire and locks the slot while cooking.
		Assert.Equal(1, N("FishCatched"));
		Assert.True(GameSession.Find("Raft/Cooking/Fire").activeSelf);
		Assert.False(Slot("Cooking").GetComponent<Slot>().enabled);
		// Cooking takes 20 s: the state reaches 1, the slot holds cooked Fish and the fire goes
		// out.
		GameSession.Wait(20);
		Assert.Equal(1f, State("CookState", "Cooking"));
		Assert.Equal("Fish(Clone)", Slot("Cooking").GetChild(0).name);
		Assert.False(GameSession.Find("Raft/Cooking/Fire").activeSelf);

		// Dropping the next raw fish on the finished slot hands out the cooked fish and starts
		// again, so the fill is just above 0.
		Engine.Drag(Item("FishCatched"), Slot("Cooking").gameObject);
		GameSession.Wait(0.1f);
		Assert.Equal(1, N("Fish"));
		Assert.NotNull(Item("Fish"));
		Assert.False(ProtectedPrefs.HasKey("FishCatched"));
		Assert.Null(Item("FishCatched"));
		Assert.True(Fill("Cooking") > 0 && Fill("Cooking") < 0.1f);
	}

	[Fact]
	public void CookingTakesTheLastPotatoItemAndResumesHalfWayAfterARestart()
	{
		GameSession.Start();
		Drop(8, "Potato", 1, "Cooking");
		// The last unit deletes its key and removes the item from the bar.
		Assert.False(ProtectedPrefs.HasKey("Potato"));
		Assert.Null(Item("Potato"));
		GameSession.Wait(10);
		GameSession.QuitAndRestart();
		// Ten of the 20 s were cooked before the restart, which shows as a fill near 0.5, and the
		// potato stays in the slot.
		Assert.InRange(Fill("Cooking"), 0.45f, 0.55f);
		Assert.Equal("PotatoSlot(Clone)", Slot("Cooking").GetChild(0).name);
		GameSession.Wait(10.5f);
		Take("Cooking");
		GameSession.Wait(0.1f);
		Assert.Equal(1, N("PotatoCooked"));
		// Taking the product resets the station's state to 0.
		Assert.Equal(0f, State("CookState", "Cooking"));
	}

	[Fact]
	public void MillTurnsPalmBobIntoMeal()
	{
		GameSession.Start();
		Drop(6, "PalmBob", 2, "Mill");
		// The mill makes meal from palm bob in 20 s.
		Assert.Equal(1, N("PalmBob"));
		GameSession.Wait(20);
		Assert.Equal("Meal(Clone)", Slot("Mill").GetChild(0).name);
		Take("Mill");
		GameSession.Wait(0.1f);
		Assert.Equal(1, N("Meal"));
		Assert.Equal(0f, State("Mills", "Mill"));
	}

	[Fact]
	public void SawmillCutsOneBigWoodIntoEightWood()
	{
		GameSession.Start();
		int wood = N("Wood");
		Drop(4, "BigWood", 3, "Sawmill");
		Assert.Equal(2, N("BigWood"));
		Assert.True(GameSession.Find("Raft/Sawmill/Log").activeSelf);
		// The sawmill adds 8 wood straight to the count, not by 19 s but by 20.5 s, and then hides
		// the log.
		GameSession.Wait(19);
		Assert.Equal(wood, N("Wood"));
		GameSession.Wait(1.5f);
		Assert.Equal(wood + 8, N("Wood"));
		Assert.False(GameSession.Find("Raft/Sawmill/Log").activeSelf);
		Assert.Equal(0f, State("Sawmill", "Sawmill"));
	}

	[Fact]
	public void WaterFilterTurnsSeaWaterIntoClearWater()
	{
		GameSession.Start();
		Drop(25, "WaterSea", 2, "WaterFilter");
		Assert.Equal(1, N("WaterSea"));
		GameSession.Wait(20);
		// The filter turns sea water into clear water in 20 s.
		Assert.Equal("WaterClear(Clone)", Slot("WaterFilter").GetChild(0).name);
		Take("WaterFilter");
		GameSession.Wait(0.1f);
		Assert.Equal(1, N("WaterClear"));
		Assert.Equal(0f, State("WaterFilt", "WaterFilter"));
	}

	[Fact]
	public void FishTrapFillsGivesFishAndKeepsItsProgressOverARestart()
	{
		GameSession.Start();
		var pick = GameSession.Find("Raft/FishTrap/Panel/PickButton");
		GameSession.Wait(45);
		// The trap is not ready at 45 s but is by 50 s. Picking gives 1 or 2 fish with a matching
		// message, then locks the button.
		Assert.False(pick.GetComponent<Button>().interactable);
		GameSession.Wait(5);
		Engine.PointerClick(pick);
		Assert.InRange(N("FishCatched"), 1, 2);
		Assert.Contains("+" + N("FishCatched") + " " + Localization.GetText("Fish"), MessageArray.message);
		Assert.False(pick.GetComponent<Button>().interactable);
		GameSession.Wait(25);
		// Twenty-five of the 50 s, kept over a restart, fill about half the bar.
		GameSession.QuitAndRestart();
		Assert.InRange(GameSession.Get<Image>("Raft/FishTrap/Panel/Progress").fillAmount, 0.45f, 0.55f);
	}

	[Fact]
	public void ThePauseMenuSavesEachWorkingStationOncePerPause()
	{
		GameSession.Start();
		Drop(8, "Potato", 2, "Cooking");
		Drop(6, "PalmBob", 2, "Mill");
		Drop(4, "BigWood", 2, "Sawmill");
		Drop(25, "WaterSea", 2, "WaterFilter");
		GameSession.Wait(5);
		string[] keys = { "CookState", "Mills", "Sawmill", "WaterFilt" }, stations = { "Cooking", "Mill", "Sawmill", "WaterFilter" };
		var menu = GameSession.Get<GameMenu>("UI");
		Engine.PointerClick(GameSession.Find("UI/ButtonsPanel/PauseButton"));
		GameSession.Wait(0.1f);
		for (int i = 0; i < 4; i++)
		{
			// Five seconds of 20 is 0.25, so the pause menu has saved each state.
			Assert.InRange(State(keys[i], stations[i]), 0.2f, 0.3f);
			// The state is overwritten with 0.9, and after a wait while still paused the 0.9
			// remains, so the pause saved only once.
			ProtectedPrefs.SetFloat(keys[i] + GameSession.Find("Raft/" + stations[i]).transform.position, 0.9f);
		}
		GameSession.Wait(1);
		for (int i = 0; i < 4; i++) Assert.Equal(0.9f, State(keys[i], stations[i]));
		// The fish trap saves on the application's pause only, not on the pause menu's.
		Assert.False(ProtectedPrefs.HasKey("TrapFish" + GameSession.Find("Raft/FishTrap").transform.position));
		menu.ResumeGame();
		GameSession.Wait(1);
		menu.PauseGame();
		GameSession.Wait(0.1f);
		// After resuming for 1 s and pausing again, each station saves about 0.3, which is 6 of
		// its 20 s.
		for (int i = 0; i < 4; i++) Assert.InRange(State(keys[i], stations[i]), 0.25f, 0.35f);
	}
}
