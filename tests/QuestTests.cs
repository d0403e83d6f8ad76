/*
 * Checks the quest dialogue, the raft's quest zone and the tutorial guides. The dialogue box's
 * open state is read from its Animator's IsOpen bool through GameSession.Field. The sentence is
 * read from its Text, so the typing can be watched letter by letter. Quest progress is read from
 * the Quest and NeedQuest prefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests
{
	static GameObject QuestButton => GameSession.Find("UI/ButtonsPanel/QuestButton");
	static string Sentence => GameSession.Get<Text>("UI/DialogueBox/Sentence").text;
	static bool IsOpen => ((Dictionary<string, bool>)GameSession.Field(GameSession.Get<Animator>("UI/DialogueBox"), "bools"))["IsOpen"];

	[Fact]
	public void DialogueTypesEachSentenceAndClosesAtNeedQuest()
	{
		GameSession.Start();
		Assert.Equal(5, ProtectedPrefs.GetInt("NeedQuest"));
		Engine.PointerClick(QuestButton);
		Assert.True(IsOpen);
		string first = Localization.GetText("Quest0");
		// Typing starts with one letter when the box opens and shows three letters after 0.1 s.
		Assert.Equal(first.Substring(0, 1), Sentence);
		GameSession.Wait(0.1f);
		Assert.Equal(first.Substring(0, 3), Sentence);
		// Four Next clicks reach Quest4. After 5 s it is fully typed, and the box stays open until
		// the next click, since NeedQuest is 5.
		for (int i = 1; i < 5; i++)
			Engine.PointerClick(GameSession.Find("UI/DialogueBox/Next"));
		GameSession.Wait(5);
		Assert.Equal(Localization.GetText("Quest4"), Sentence);
		Assert.True(IsOpen);
		Engine.PointerClick(GameSession.Find("UI/DialogueBox/Next"));
		Assert.False(IsOpen);

		// The quest button toggles the box open and closed.
		Engine.PointerClick(QuestButton);
		Assert.True(IsOpen);
		Engine.PointerClick(QuestButton);
		Assert.False(IsOpen);
	}

	[Fact]
	public void DialogueStartsAtTheSavedStepAndStepEightEndsTheHint()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Quest", 4);
		Engine.PointerClick(QuestButton);
		GameSession.Wait(5);
		// With Quest 4 the dialogue still opens on Quest0; with Quest 8 it opens on Quest8.
		Assert.Equal(Localization.GetText("Quest0"), Sentence);
		Engine.PointerClick(QuestButton);

		ProtectedPrefs.SetInt("Quest", 8);
		Engine.PointerClick(QuestButton);
		GameSession.Wait(5);
		Assert.Equal(Localization.GetText("Quest8"), Sentence);
		// At step 8 the quest button's animator keeps running until a restart, after which it is
		// off.
		Assert.True(QuestButton.GetComponent<Animator>().enabled);
		GameSession.QuitAndRestart();
		Assert.False(QuestButton.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void QuestZoneGlowsWhileThePlayerIsInAndMovesTheQuest()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Quest", 22);
		ProtectedPrefs.SetInt("AnimalSkin", 29);
		var player = GameSession.Find("Player").transform;
		var start = player.position;
		var glow = (List<string>)GameSession.Field(GameSession.Get<MeshRenderer>("Raft/QuestZone").material, "keywords");
		var audio = GameSession.Get<AudioSource>("Raft/QuestZone/Zone");
		// Entering the zone at (-2, 0.75, 2) turns on the emission keyword and the zone audio.
		// With 29 skins, the quest goes from 22 to 24.
		player.position = new Vector3(-2, 0.75f, 2);
		GameSession.Wait(0.1f);
		Assert.Contains("_EMISSION", glow);
		Assert.True((bool)GameSession.Field(audio, "playing"));
		Assert.Equal(24, ProtectedPrefs.GetInt("Quest"));
		Assert.Equal(25, ProtectedPrefs.GetInt("NeedQuest"));

		// Leaving the zone turns both off again.
		player.position = start;
		GameSession.Wait(0.1f);
		Assert.DoesNotContain("_EMISSION", glow);
		Assert.False((bool)GameSession.Field(audio, "playing"));

		// With 35 skins, a second entry moves the quest to 25 and leaves 5 skins, so 30 skins are
		// taken.
		ProtectedPrefs.SetInt("AnimalSkin", 35);
		player.position = new Vector3(-2, 0.75f, 2);
		GameSession.Wait(0.1f);
		Assert.Equal(25, ProtectedPrefs.GetInt("Quest"));
		Assert.Equal(5, ProtectedPrefs.GetInt("AnimalSkin"));
	}

	[Fact]
	public void TutorialShowsGuidesInTurnThenStopsTheHandAndTheCalls()
	{
		GameSession.Start();
		var guides = GameSession.Get<Tutorial>("UI/Tutorial").guides;
		var hand = GameSession.Find("UI/Tutorial/Hand").transform;
		var at = hand.localPosition;
		Assert.True(guides[0].activeSelf);
		var inv = GameSession.Get<Inventory>("GameController");
		inv.ItemPanelSelect(0);
		// Selecting the hook replaces guide 0 with guide 1. About 3 s after a throw guide 2 shows
		// and the hand moves.
		Assert.False(guides[0].activeSelf);
		Assert.True(guides[1].activeSelf);

		var button = GameSession.Find("UI/ButtonsPanel/HookButton");
		Engine.PointerDown(button);
		Engine.PointerUp(button);
		GameSession.Wait(2.9f);
		Assert.True(guides[1].activeSelf);
		GameSession.Wait(0.2f);
		Assert.True(guides[2].activeSelf);
		Assert.NotEqual(at, hand.localPosition);

		inv.ItemPanelSelect(0);
		Assert.False(guides[2].activeSelf);
		// OverGuide is written to plain PlayerPrefs, not ProtectedPrefs. After it the hand stops
		// moving and no guide shows again.
		Assert.Equal(1, PlayerPrefs.GetInt("OverGuide"));
		at = hand.localPosition;
		GameSession.Wait(0.5f);
		Assert.Equal(at, hand.localPosition);
		Engine.PointerDown(button);
		GameSession.Wait(3.5f);
		Assert.DoesNotContain(guides, g => g.activeSelf);
	}
}
