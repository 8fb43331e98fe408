/*
 * Tests the game scene: each test loads a scene with Start, clicks object paths under UI through
 * driver, and then checks the panel on ManagerGame, the Vars counters, PlayerPrefs keys such as
 * max_level|en|Easy and the word rows returned by Row. OpenPack and OpenLevel walk the menus from
 * Home to one level of the easy challenge. NoTutorial presets settings so that hints act at once
 * instead of first opening their tutorial dialog. Level and grid indices are zero-based: solving
 * index 3 of pack 1 moves max_pack to 2 and max_level to 0, and the label shows them one-based.
 */
using UnityEngine;
using Xunit;
using P = GlobalEnums.enumGameUIRoot;

namespace Game.Tests
{
	public class GameTests : GameTest
	{
		/// <summary>
		/// Reads the current panel from ManagerGame; HomeTests reads the Home scene's panel through
		/// ManagerHome instead.
		/// </summary>
		P Panel { get { return ManagerGame.Instance.currentPanel; } }

		/// <summary>Home, then through the menus to a pack's level grid of the easy challenge.</summary>
		void OpenPack(int pack)
		{
			// Returning is called before Start here. Without it, Play on Home jumps straight into
			// level 1 - 1 instead of showing the menu.
			Returning();
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Challenge");
			driver.Click("UI/PanelChallenge/Easy");
			// Pack objects are named one-based (Pack1 is the first), while the level buttons under
			// Grid are named by zero-based index.
			driver.Click("UI/PanelChallengeEasy/Pack" + pack);
		}

		/// <summary>
		/// OpenLevel(1, 0) gives the label Easy 1 - 1. An index past the saved max_level is a
		/// locked button that shows a dialog instead of loading the game.
		/// </summary>
		void OpenLevel(int pack, int level)
		{
			OpenPack(pack);
			driver.Click("UI/PanelLevel/Grid/" + level);
		}

		/// <summary>
		/// The settings string holds two comma-terminated flags. Sound off saves False,True, and
		/// ticking the tutorial box saves True,False, so this value keeps sound on and marks the
		/// tutorial as done before any scene reads it.
		/// </summary>
		void NoTutorial()
		{
			PlayerPrefs.SetString("settings", "True,False,");
			PlayerPrefs.Save();
		}

		[Fact]
		public void AChallengeLevelPlayedToItsEndOpensTheNext()
		{
			// With no Returning call, Play on Home goes straight into the first level.
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			SolveLevel();
			Assert.Equal(P.GoodJob, Panel);
			// Coins are checked on Vars at once, but the GoodJob coin label is read only after the
			// three-second wait further down.
			Assert.Equal(35, Vars.coins);
			// max_level stores the zero-based index of the next playable level: finishing index 0
			// saves 1, and the next screen shows Easy 1 - 2.
			Assert.Equal(1, PlayerPrefs.GetInt("max_level|en|Easy"));
			driver.Wait(3f);
			Assert.Equal("35", Text("UI/PanelGoodJob/Coins"));
			driver.Click("UI/PanelGoodJob/Next");
			Assert.Equal(P.Game, Panel);
			Assert.Equal("Easy 1 - 2", Text("UI/PanelGame/Level"));
			// The new first row must hold the first word of levels[1] and start unfound, so
			// nothing carries over from the solved level.
			Assert.Equal(string.Concat(ManagerPref.Instance.currentPack.levels[1].words[0]), string.Concat(Row(0).listLetters));
			Assert.False(Row(0).wordFound);
			Assert.Empty(errors);
		}

		[Fact]
		public void AWordOfOneLetterIsShownInPlaceAndTheLevelStillEnds()
		{
			OpenPack(1);
			// The pack data is changed in memory after the pack opens but before the level button
			// is clicked, so the level builds its first row from the one-letter word.
			ManagerPref.Instance.currentPack.levels[0].words[0] = new[] { "a" };
			driver.Click("UI/PanelLevel/Grid/0");
			// A one-letter word leaves its only tile already in place, named after the letter.
			Assert.Equal("a", Row(0).btns[0].name);
			SolveLevel();
			Assert.Equal(P.GoodJob, Panel);
		}

		[Fact]
		public void ThePacksLastLevelOpensTheNextPack()
		{
			// Pack 1, level 3 makes index 3, the fourth and last button of the grid, playable.
			Progress("Easy", 1, 3);
			OpenLevel(1, 3);
			SolveLevel();
			// Finishing the last level moves max_pack on and resets max_level to the first index
			// of the new pack.
			Assert.Equal(2, PlayerPrefs.GetInt("max_pack|en|Easy"));
			Assert.Equal(0, PlayerPrefs.GetInt("max_level|en|Easy"));
			driver.Click("UI/PanelGoodJob/Next");
			Assert.Equal("Easy 2 - 1", Text("UI/PanelGame/Level"));
			// After Quit and a fresh Start the new pack's percentage comes from saved prefs: it is
			// unlocked with nothing solved, so it reads 0%.
			Quit();
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Challenge");
			driver.Click("UI/PanelChallenge/Easy");
			Assert.Equal("0%", Text("UI/PanelChallengeEasy/Pack2/Percent"));
		}

		[Fact]
		public void AnOldLevelPlayedAgainWinsNoCoinsNorProgress()
		{
			// Level 0 lies below the saved max_level 2, so solving it again must leave both coins
			// and progress unchanged.
			Progress("Easy", 1, 2);
			OpenLevel(1, 0);
			int coins = Vars.coins;
			SolveLevel();
			Assert.Equal(coins, Vars.coins);
			Assert.Equal(2, PlayerPrefs.GetInt("max_level|en|Easy"));
		}

		[Fact]
		public void ALevelLeftHalfwayKeepsItsFoundWords()
		{
			OpenLevel(1, 0);
			// Only the first row is solved before leaving through pause, so the checks below can
			// tell kept rows from unsolved ones.
			SolveRow(0);
			driver.Click("UI/PanelGame/Pause");
			driver.Click("UI/PanelPause/Home");
			Assert.Equal("Home", Application.loadedLevelName);
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Challenge");
			driver.Click("UI/PanelChallenge/Easy");
			driver.Click("UI/PanelChallengeEasy/Pack1");
			driver.Click("UI/PanelLevel/Grid/0");
			Assert.True(Row(0).wordFound);
			Assert.False(Row(1).wordFound);
			Assert.Empty(errors);
		}

		[Fact]
		public void ATimeAttackEndsWithItsScoreSavedAndShown()
		{
			Returning();
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/TimeAttack");
			driver.Click("UI/PanelTimeAttack/Easy");
			// Choosing a difficulty in time attack loads the Game scene directly, with no pack or
			// level grid.
			Assert.Equal("Game", Application.loadedLevelName);
			SolveRow(0);
			SolveRow(1);
			Assert.Equal(2, ManagerGame.Instance.nbWordsFound);
			// The end is checked on both sides: the panel is still Game after 120 s and GoodJob by
			// 150 s, and the shown time reads 2:20.
			driver.Wait(120f);
			Assert.Equal(P.Game, Panel);
			driver.Wait(30f);
			Assert.Equal(P.GoodJob, Panel);
			Assert.Equal("Words : 2", Text("UI/PanelGoodJob/Words"));
			Assert.Equal("Time : 2:20", Text("UI/PanelGoodJob/Time"));
			// The best word count is stored per language and difficulty and then shown as Best on
			// the time attack menu.
			Assert.Equal(2, PlayerPrefs.GetInt("TimeAttack|en|Easy"));
			driver.Click("UI/PanelGoodJob/Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/TimeAttack");
			Assert.Equal("2", Text("UI/PanelTimeAttack/Easy/Best"));
			Assert.Empty(errors);
		}

		[Fact]
		public void ATimeAttackGoesOnToTheNextLevelOnceAllItsWordsAreFound()
		{
			Returning();
			// Mode and language are set on Vars directly, and the Game scene is started without
			// the menus.
			Vars.selectedGame = GlobalEnums.enumGame.TimeAttack;
			Vars.selectedLanguage = GlobalEnums.enumLanguage.en;
			Start("Game");
			string first = string.Concat(Row(0).listLetters);
			SolveLevel();
			// A short wait lets the next level's rows replace the solved ones before they are
			// read.
			driver.Wait(0.1f);
			Assert.NotEqual(first, string.Concat(Row(0).listLetters));
			Assert.False(Row(0).wordFound);
			// Three found words while the new first row is unfound shows that the counter is not
			// reset with the level.
			Assert.Equal(3, ManagerGame.Instance.nbWordsFound);
		}

		[Fact]
		public void TheAllHintShowsItsTutorialOnceThenSolvesEveryWord()
		{
			OpenLevel(1, 0);
			// Without NoTutorial, the first use of a hint opens the Dial panel with the hint's
			// explanation.
			driver.Click("UI/PanelGame/HintBar/HintAll");
			Assert.Equal(P.Dial, Panel);
			Assert.Equal("This hint solves all the words, one after another.", Text("UI/PanelDial/Label1"));
			Assert.Equal("Use a hint?", Text("UI/PanelDial/Label2"));
			// Ticking the box before accepting with SpriteLeft turns the tutorial off: Vars.tuto
			// becomes false and settings is saved as True,False,.
			driver.Click("UI/PanelDial/Checkbox");
			driver.Click("UI/PanelDial/SpriteLeft");
			Assert.False(Vars.tuto);
			Assert.Equal("True,False,", PlayerPrefs.GetString("settings"));
			Assert.Equal(0, Vars.hint_all);
			Assert.Equal("0", Text("UI/PanelGame/HintBar/HintAll/Count"));
			// The all-words hint solves the words one after another, so the level end is checked
			// only after a long wait, with the hint state back to None.
			driver.Wait(15f);
			Assert.Equal(P.GoodJob, Panel);
			Assert.Equal(GlobalEnums.enumHint.None, ManagerGame.Instance.hint);
			Assert.Empty(errors);
		}

		[Fact]
		public void TheWordHintSolvesTheWordPicked()
		{
			NoTutorial();
			OpenLevel(1, 0);
			driver.Click("UI/PanelGame/HintBar/HintWord");
			// The word hint needs a row to be picked: HintButton is raised and a HintButton clone
			// appears on the rows.
			Assert.True(ManagerGame.Instance.HintButton);
			Assert.True(Row(1).hintButton.activeSelf);
			// Picking row 1 hides the other rows' buttons, and after the wait only that row is
			// found.
			driver.Click("UI/PanelGame/Words/1/HintButton(Clone)");
			Assert.False(Row(0).hintButton.activeSelf);
			driver.Wait(5f);
			Assert.True(Row(1).wordFound);
			Assert.False(Row(0).wordFound);
			Assert.Equal(0, Vars.hint_word);
			Assert.Equal(GlobalEnums.enumHint.None, ManagerGame.Instance.hint);
		}

		[Fact]
		public void TheLettersHintLightsTheLettersInPlace()
		{
			NoTutorial();
			OpenLevel(1, 0);
			// Row 2 is taken before the hint so that the same word is checked afterwards.
			WordScript row = Row(2);
			driver.Click("UI/PanelGame/HintBar/HintLetters");
			Assert.Equal(0, Vars.hint_letters);
			// For each tile, hintUsed must be true exactly where the tile's name already matches
			// the word's letter at that position.
			for (int i = 0; i < row.nbLetter; i++)
			{
				ButtonScript tile = row.btns[i].GetComponent<ButtonScript>();
				Assert.Equal(row.btns[i].name == row.listLetters[i], tile.hintUsed);
			}
		}

		[Fact]
		public void TheFirstLetterHintPutsTheFirstLetterInPlace()
		{
			NoTutorial();
			// Level index 2 is only open once max_level is 2.
			Progress("Easy", 1, 2);
			OpenLevel(1, 2);
			// If row 0's first tile already shows its first letter, the hint would change nothing
			// there, so row 1 is picked: r is 1 in that case and 0 otherwise.
			int r = Row(0).btns[0].name == Row(0).listLetters[0] ? 1 : 0;
			driver.Click("UI/PanelGame/HintBar/HintFirstLetter");
			driver.Click("UI/PanelGame/Words/" + r + "/HintButton(Clone)");
			driver.Wait(3f);
			Assert.Equal(Row(r).listLetters[0], Row(r).btns[0].name);
			Assert.Equal(0, Vars.hint_first_letter);
			Assert.Equal(GlobalEnums.enumHint.None, ManagerGame.Instance.hint);
		}

		[Fact]
		public void NoHintIsUsedWhenTheTutorialIsDeclined()
		{
			OpenLevel(1, 0);
			driver.Click("UI/PanelGame/HintBar/HintLetters");
			// SpriteRight declines the tutorial dialog: the hint count stays at 1, the tutorial
			// stays on and no hint becomes active.
			driver.Click("UI/PanelDial/SpriteRight");
			Assert.Equal(1, Vars.hint_letters);
			Assert.True(Vars.tuto);
			Assert.Equal(GlobalEnums.enumHint.None, ManagerGame.Instance.hint);
		}

		[Fact]
		public void PauseResumeAndHome()
		{
			OpenLevel(1, 0);
			driver.Click("UI/PanelGame/Pause");
			Assert.Equal(P.Pause, Panel);
			driver.Click("UI/PanelPause/Resume");
			Assert.Equal(P.Game, Panel);
			// Escape opens the pause panel just as the Pause button does.
			driver.Key("Escape");
			Assert.Equal(P.Pause, Panel);
			driver.Click("UI/PanelPause/Home");
			Assert.Equal("Home", Application.loadedLevelName);
			Assert.Equal(GlobalEnums.enumGameUIRoot.Main, ManagerHome.Instance.currentPanel);
			Assert.Empty(errors);
		}

		[Fact]
		public void TheShopFromTheGameSellsHintsAndGoesBack()
		{
			OpenLevel(1, 0);
			driver.Click("UI/PanelGame/Shop");
			Assert.Equal(P.Shop, Panel);
			// One purchase takes the letters hint count from 1 to 2.
			driver.Click("UI/PanelShop/BuyLetters");
			Assert.Equal(2, Vars.hint_letters);
			// Refused twice in a row: closing the second message comes back to the shop.
			driver.Click("UI/PanelShop/BuyLetters");
			driver.Click("UI/PanelShop/BuyLetters");
			driver.Click("UI/PanelDial/Close");
			Assert.Equal(P.Shop, Panel);
			driver.Click("UI/PanelShop/Back");
			Assert.Equal(P.Game, Panel);
			// Back returns to the game, whose hint bar count shows the bought hint.
			Assert.Equal("2", Text("UI/PanelGame/HintBar/HintLetters/Count"));
			Assert.Empty(errors);
		}

		[Fact]
		public void AFoundWordsBookOpensTheDictionaryOnce()
		{
			OpenLevel(1, 0);
			SolveRow(0);
			string word = string.Concat(Row(0).listLetters);
			// Two quick clicks on the found word's book must open the dictionary page once:
			// splitting the output on showWeb must give exactly one piece that contains the word's
			// page.
			string printed = Printed(() =>
			{
				driver.Click("UI/PanelGame/Words/0/Livre(Clone)");
				driver.Click("UI/PanelGame/Words/0/Livre(Clone)");
			});
			Assert.Single(printed.Split("showWeb"), s => s.Contains("https://en.wiktionary.org/wiki/" + word));
			// Opening the page pauses the game; after Resume the book opens the dictionary again.
			Assert.Equal(P.Pause, Panel);
			driver.Click("UI/PanelPause/Resume");
			Assert.Contains("wiktionary", Printed(() => driver.Click("UI/PanelGame/Words/0/Livre(Clone)")));
		}
	}
}
