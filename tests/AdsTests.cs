/*
 * Drives the ad and store controller on GameController through its buttons and callback methods,
 * then checks what reaches the protected prefs, the inventory slots and the log. Each test starts
 * a fresh session on its own prefs file, so no reward carries over from another test.
 */
using Example;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests
{
	static AdsButtonCtrl Ads => GameSession.Get<AdsButtonCtrl>("GameController");

	/// <summary>Presses the store's button for that reward (Reward0..8) or pack (Pack11..13), the store open.</summary>
	static void Store(string button)
	{
		Engine.PointerClick(GameSession.Find("UI/ButtonsPanel/StoreButton"));
		Engine.PointerClick(GameSession.Find("UI/StorePanel/" + button));
	}

	/// <summary>
	/// Counts the twenty slots Slot0 to Slot19 whose item has that ID. An empty slot gives a null
	/// ID and is not counted.
	/// </summary>
	static int Held(int id) => Enumerable.Range(0, 20)
		.Count(i => GameSession.Get<Slot>("UI/InventoryPanel/SlotsPanel/Slot" + i).item?.ID == id);

	[Fact]
	public void MenuButtonsOffAndroidOnlyPrint()
	{
		GameSession.Start();
		var log = new StringWriter();
		// The log goes into the writer before any click. The finally block sets it back to null,
		// so a failing assert still leaves later tests logging as usual.
		Engine.Log = log;
		try
		{
			// Each menu's own ad button, its menu open.
			foreach (var (open, menu, close) in new[] {
				("StoreButton", "StorePanel", "StorePanel/CloseButton"), ("CraftsButton", "CraftsPanel", "CraftsPanel/CloseButton"),
				("InventoryButton", "InventoryPanel", "InventoryPanel/CloseButton"), ("QuestButton", "DialogueBox", null),
				("PauseButton", "PausePanel", "PausePanel/ResumeButton") })
			{
				Commands.Run("click UI/ButtonsPanel/" + open);
				Commands.Run("click UI/" + menu + "/AdsButton");
				// The dialogue box opened by the quest button has a null close entry, so it is
				// left open.
				if (close != null) Commands.Run("click UI/" + close);
			}
			Commands.Run("click UI/ButtonsPanel/AdsButton");
			GameSession.Wait(0.1f);
		}
		finally { Engine.Log = null; }

		foreach (var menu in new[] { "商店", "制造", "背包", "任务", "暂停" })
			Assert.Contains("点击" + menu + "按钮的广告", log.ToString());
		Assert.DoesNotContain("SDK:", log.ToString());
	}

	[Fact]
	public void RewardedAdGivesStatsAndResourcesEmptyOrHeld()
	{
		GameSession.Start();
		var stats = GameSession.Get<PlayerStats>("Player");
		stats.currentThirst = 50;
		Ads.OnHandleShowResultBut(0);
		GameSession.Wait(0.1f);
		Store("Reward7");
		GameSession.Wait(0.1f);
		Ads.OnHandleShowResultBut(8);
		GameSession.Wait(0.1f);

		// Reward 0 takes thirst from 50 to 75. The precision argument 0 compares the two values at
		// whole numbers.
		Assert.Equal(75, stats.currentThirst, 0);
		Assert.Equal(25, ProtectedPrefs.GetInt("Wood"));
		Assert.Equal(1, Held(3));
		Assert.Equal(1, ProtectedPrefs.GetInt("Bandage"));
		Assert.Equal(1, Held(75));
	}

	[Fact]
	public void PackGivesGoodsOnlyWhenPaid()
	{
		GameSession.Start();
		Store("Pack13");
		GameSession.Wait(0.1f);
		Assert.False(ProtectedPrefs.HasKey("Portal"));

		// The pack is handed out only by the callback with TRUE. Pressing the button alone left no
		// Portal key.
		Ads.GetAdsClickCallBack("TRUE");

		Assert.Equal(1, ProtectedPrefs.GetInt("Portal"));
		Assert.Equal(1, Held(71));
	}

	[Fact]
	public void AskingWhileAnAdIsPendingDropsItsAnswer()
	{
		GameSession.Start();
		Store("Reward6");
		Store("Pack13");
		GameSession.Wait(0.1f);
		Assert.False(ProtectedPrefs.HasKey("Portal"));
		Assert.Equal(5, ProtectedPrefs.GetInt("BigWood"));

		Store("Reward7");
		Store("Reward7");
		GameSession.Wait(0.1f);
		// Wood is 25, not 50. The second press, made while the first ad is pending, adds nothing.
		Assert.Equal(25, ProtectedPrefs.GetInt("Wood"));
	}

	[Fact]
	public void ReissueGivesGoodsOnlyForAPurchase()
	{
		GameSession.Start();
		Ads.OnJIFeiReissueAds("-1");
		Assert.False(ProtectedPrefs.HasKey("Portal"));

		SDKManager._instance.BuChangNum = "2";
		Ads.OnJIFeiReissueAds("2");

		Assert.Equal(1, ProtectedPrefs.GetInt("Portal"));
		// The pending value is set back to -1 once the goods are given.
		Assert.Equal("-1", SDKManager._instance.BuChangNum);
	}
}
