/*
 * Tests the Home scene: menu navigation, the title animation, the returning-player reward, shop
 * prices, language choice, sound and the buttons that print plugin calls. Panel reads ManagerHome.
 * Each test prepares saved state with Returning, Progress, User or PlayerPrefs before Start loads
 * the scene, because the screens are built from that state.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;
using P = GlobalEnums.enumGameUIRoot;

namespace Game.Tests
{
	public class HomeTests : GameTest
	{
		P Panel { get { return ManagerHome.Instance.currentPanel; } }

		[Fact]
		public void ChallengeShowsThePercentagesOfSavedProgress()
		{
			Returning();
			// Pack 2, level 2 leaves pack 1 complete and pack 2 at index 2. Pack 1 reads 100% with
			// the Achieved sprite, pack 2 reads 50% (two of its four levels) and is unlocked, and
			// pack 3 stays locked.
			Progress("Easy", 2, 2);
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Challenge");
			Assert.Equal("50%", Text("UI/PanelChallenge/Easy/Percent"));
			Assert.Equal("0%", Text("UI/PanelChallenge/Medium/Percent"));
			driver.Click("UI/PanelChallenge/Easy");
			Assert.Equal("100%", Text("UI/PanelChallengeEasy/Pack1/Percent"));
			Assert.Equal("ELM_Lvl_Achieved", Get<UISprite>("UI/PanelChallengeEasy/Pack1/Lock").spriteName);
			Assert.Equal("50%", Text("UI/PanelChallengeEasy/Pack2/Percent"));
			Assert.Equal("ELM_Lvl_Unlock", Get<UISprite>("UI/PanelChallengeEasy/Pack2/Lock").spriteName);
			Assert.Equal("ELM_Lvl_Lock", Get<UISprite>("UI/PanelChallengeEasy/Pack3/Lock").spriteName);
			// A locked pack still shows its name.
			Assert.Equal("Easy 3", Text("UI/PanelChallengeEasy/Pack3/Label"));
			Assert.Empty(errors);
		}

		[Fact]
		public void TitleLettersFlyInThenSwapIntoTheirPlaces()
		{
			Start("Home");
			// The title animates right after the load, and animationEnd must turn true within six
			// seconds.
			mainScript title = Get<mainScript>("UI/PanelMain");
			Assert.False(title.animationEnd);
			driver.Wait(6f);
			Assert.True(title.animationEnd);
			// These are the final x positions of the seven title letters, in the order they are
			// stored in letters.
			float[] xs = Array.ConvertAll(title.letters, l => l.transform.localPosition.x);
			Assert.Equal(new float[] { -320, -210, -105, 0, 100, 210, 320 }, xs);
		}

		/// <summary>
		/// Each case leaves the main panel by a click or Escape while the title is still animating,
		/// then comes back by Escape or by refusing to quit. settle is set on the object Start
		/// returns before the commands run. Five seconds later the letters must sit in the same
		/// final places as after an uninterrupted animation.
		/// </summary>
		[Theory]
		[InlineData("click UI/PanelMain/Play", "key Escape", 0.4f)]
		[InlineData("click UI/PanelMain/Play", "key Escape", 0.5f)]
		[InlineData("key Escape", "click UI/PanelQuit/QuitNo", 1.5f)]
		[InlineData("key Escape", "key Escape", 1.5f)]
		public void TheTitleEndsInPlaceWhenItsAnimationIsSkippedEarly(string away, string back, float settle)
		{
			Returning();
			Start("Home").settle = settle;
			// driver.Run takes the command strings of the data rows, either a click with its path
			// or a key with its name.
			driver.Run(away);
			driver.Run(back);
			driver.Wait(5f);
			float[] xs = Array.ConvertAll(Get<mainScript>("UI/PanelMain").letters, l => l.transform.localPosition.x);
			Assert.Equal(new float[] { -320, -210, -105, 0, 100, 210, 320 }, xs);
		}

		[Fact]
		public void ANewMessageStopsTheTimerOfTheOneBefore()
		{
			// Returning(12) opens the welcome-back dialog, which the next test sees close within
			// three seconds. Here PlayGames opens a sign-in dialog over it, and that dialog must
			// still be showing after the same three seconds.
			Returning(12);
			Start("Home");
			driver.Click("UI/PanelMain/PlayGames");
			driver.Wait(3f);
			Assert.True(Get<dialScript>("UI/PanelDial").isShow);
			Assert.Equal("Sign in", Text("UI/PanelDial/GSConnect/Label"));
		}

		[Fact]
		public void AReturningPlayerGetsCoinsForTheTimeAway()
		{
			// Returning(12) with User(30) yields 80 coins, and the dialog shows 50 of them as the
			// welcome-back reward.
			Returning(12);
			User(30);
			Start("Home");
			Assert.Equal(80, Vars.coins);
			Assert.True(Get<dialScript>("UI/PanelDial").isShow);
			Assert.Equal("+ 50", Text("UI/PanelDial/LabelNextSprite"));
			Assert.Equal("Welcome back! Here are some coins for the time you were away.", Text("UI/PanelDial/Label2"));
			// The dialog closes on its own within three seconds.
			driver.Wait(3f);
			Assert.False(Get<dialScript>("UI/PanelDial").isShow);
			// After Quit and a new Start the total is still 80, so the reward is not paid again on
			// the next launch.
			Quit();
			Start("Home");
			Assert.Equal(80, Vars.coins);
		}

		[Fact]
		public void TheDateSavedUnderOneLanguageIsReadUnderAnother()
		{
			// Each pass quits and starts Home under another culture, so every start reads what the
			// previous one saved under a different date format, ending back in en-US.
			foreach (string name in new[] { "en-US", "fr-FR", "en-US" })
			{
				Quit();
				CultureInfo.CurrentCulture = new CultureInfo(name);
				Start("Home");
			}
			driver.Wait(6f);
			// These checks pass only if the last start reaches the end of the title animation with
			// no error logged across all three cultures.
			Assert.True(Get<mainScript>("UI/PanelMain").animationEnd);
			Assert.Empty(errors);
		}

		[Fact]
		public void MenusGoForwardAndBackWithTheButtonsAndEscape()
		{
			Returning();
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			Assert.Equal(P.Menu, Panel);
			driver.Click("UI/PanelMenu/Challenge");
			Assert.Equal(P.Challenge, Panel);
			driver.Click("UI/PanelChallenge/Back");
			Assert.Equal(P.Menu, Panel);
			driver.Click("UI/PanelMenu/TimeAttack");
			Assert.Equal(P.TimeAttack, Panel);
			// Escape from the time attack panel goes back to the menu and deactivates the time
			// attack panel.
			driver.Key("Escape");
			Assert.Equal(P.Menu, Panel);
			Assert.False(driver.Find("UI").transform.Find("PanelTimeAttack").gameObject.activeSelf);
			driver.Click("UI/PanelMenu/Shop");
			Assert.Equal(P.Shop, Panel);
			// BuyCoins opens its own panel, and its Back returns to the shop, not to the menu.
			driver.Click("UI/PanelShop/BuyCoins");
			Assert.Equal(P.BuyCoins, Panel);
			driver.Click("UI/PanelBuyCoins/Back");
			Assert.Equal(P.Shop, Panel);
			driver.Click("UI/PanelShop/Back");
			Assert.Equal(P.Menu, Panel);
			driver.Key("Escape");
			Assert.Equal(P.Main, Panel);
			Assert.True(driver.Find("UI/PanelMain").activeSelf);
			Assert.Empty(errors);
		}

		[Fact]
		public void BackOnTheHomeScreenAsksToQuit()
		{
			Returning();
			Start("Home");
			// With the language panel open, the first Escape only closes it and stays on the main
			// panel; the next Escape opens the quit panel.
			driver.Click("UI/PanelBackground/Language");
			driver.Key("Escape");
			Assert.False(Get<LanguageScript>("UI/PanelLangue").isShow);
			Assert.Equal(P.Main, Panel);
			driver.Key("Escape");
			Assert.Equal(P.Quit, Panel);
			driver.Click("UI/PanelQuit/QuitNo");
			Assert.Equal(P.Main, Panel);
			driver.Key("Escape");
			driver.Click("UI/PanelQuit/QuitYes");
			// QuitYes is checked through Engine.QuitRequested.
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void LockedPacksAndLevelsShowTheirDialogAndAnOpenLevelStartsTheGame()
		{
			Returning();
			// Pack 1, level 1 leaves pack 2 locked and levels 0 and 1 of pack 1 open: 25% is one
			// level of four.
			Progress("Easy", 1, 1);
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Challenge");
			driver.Click("UI/PanelChallenge/Easy");
			// Clicking the locked pack keeps the ChallengeEasy panel and shows the locked-pack
			// dialog.
			driver.Click("UI/PanelChallengeEasy/Pack2");
			Assert.Equal(P.ChallengeEasy, Panel);
			Assert.Equal("This pack is locked.", Text("UI/PanelDial/Label1"));
			driver.Click("UI/PanelChallengeEasy/Pack1");
			Assert.Equal(P.Level, Panel);
			Assert.Equal("25%", Text("UI/PanelLevel/Percent"));
			Assert.Equal("Easy 1", Text("UI/PanelLevel/Pack"));
			ButtonLevelScript[] levels = driver.Find("UI/PanelLevel/Grid").GetComponentsInChildren<ButtonLevelScript>();
			Assert.Equal(4, levels.Length);
			// Level 0, already finished, and level 1, the open one, are told apart by their
			// background colours, and level 2 is locked.
			Assert.Equal((Color)new Color32(0x89, 0xd8, 0, 0xff), levels[0].background.color);
			Assert.Equal((Color)new Color32(0x9f, 0x9f, 0xd9, 0xff), levels[1].background.color);
			Assert.False(levels[2].unlock);
			driver.Click("UI/PanelLevel/Grid/2");
			Assert.Equal("This level is locked. Finish the previous level first.", Text("UI/PanelDial/Label1"));
			// An open level loads the Game scene directly, labelled with one-based numbers.
			driver.Click("UI/PanelLevel/Grid/1");
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.Equal("Easy 1 - 2", Text("UI/PanelGame/Level"));
			Assert.Empty(errors);
		}

		[Fact]
		public void TheVeryFirstPlayGoesStraightToTheFirstLevel()
		{
			// With no Returning call, the first Play skips the menus and opens level 1 - 1, which
			// has three word rows.
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.Equal("Easy 1 - 1", Text("UI/PanelGame/Level"));
			Assert.Equal(3, driver.Find("UI/PanelGame/Words").transform.childCount);
		}

		[Fact]
		public void TheShopSellsEachOfferForItsPrice()
		{
			Returning();
			// User(1000, 0) starts with 1000 coins; the shop badge then reads 6, where User(50, 0)
			// gives 2.
			User(1000, 0);
			Start("Home");
			Assert.Equal("6", Text("UI/PanelMain/Shop/BadgeCount"));
			driver.Click("UI/PanelMain/Shop");
			// Coins are shown with a thousands separator.
			Assert.Equal("1,000", Text("UI/PanelShop/Coins"));
			foreach (string offer in new[] { "All", "Word", "Letters", "FirstLetter", "All_Hint" })
				driver.Click("UI/PanelShop/Buy" + offer);
			// The five offers cost 120, 60, 30, 15 and 180, leaving 1000 - 405 = 595, and they
			// bring each hint count to 2, eight hints in all.
			Assert.Equal(1000 - 120 - 60 - 30 - 15 - 180, Vars.coins);
			Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { Vars.hint_all, Vars.hint_word, Vars.hint_letters, Vars.hint_first_letter });
			// Random_Hint then costs 100 (595 to 495) and adds two hints, taking the total from 8
			// to 10.
			driver.Click("UI/PanelShop/BuyRandom_Hint");
			Assert.Equal(495, Vars.coins);
			Assert.Equal(10, Vars.hint_all + Vars.hint_word + Vars.hint_letters + Vars.hint_first_letter);
			Assert.Equal("495", Text("UI/PanelShop/Coins"));
			// The saved user string starts with the coin count followed by a comma.
			Assert.StartsWith("495,", PlayerPrefs.GetString("user"));
			Assert.Empty(errors);
		}

		[Fact]
		public void TheShopRefusesWhatTheCoinsCannotPay()
		{
			Returning();
			// 50 coins cannot pay the 60 that the word hint costs in the test above.
			User(50, 0);
			Start("Home");
			Assert.Equal("2", Text("UI/PanelMain/Shop/BadgeCount"));
			driver.Click("UI/PanelMain/Shop");
			driver.Click("UI/PanelShop/BuyWord");
			// A refused purchase leaves both the coins and the hint count unchanged and shows the
			// not-enough-coins dialog.
			Assert.Equal(50, Vars.coins);
			Assert.Equal(0, Vars.hint_word);
			Assert.True(Get<dialScript>("UI/PanelDial").isShow);
			Assert.Equal("You do not have enough coins.", Text("UI/PanelDial/Label2"));
		}
	
		[Fact]
		public void AChosenLanguageIsSavedShownAndPlayed()
		{
			Returning();
			// French progress is saved before Start so that switching language shows it. English
			// Easy reads 0%, and French Easy reads 34% with max_pack 2.
			PlayerPrefs.SetInt("max_pack|fr|Easy", 2);
			PlayerPrefs.Save();
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Challenge");
			Assert.Equal("0%", Text("UI/PanelChallenge/Easy/Percent"));
			driver.Click("UI/PanelBackground/Language");
			Assert.True(Get<LanguageScript>("UI/PanelLangue").isShow);
			// Choosing a language saves it under the language key, relabels the button and stays
			// on the current panel.
			driver.Click("UI/PanelLangue/fr");
			Assert.Equal("fr", PlayerPrefs.GetString("language"));
			Assert.Equal("Français", Text("UI/PanelBackground/Language/Label"));
			Assert.Equal(P.Challenge, Panel);
			Assert.Equal("34%", Text("UI/PanelChallenge/Easy/Percent"));
			driver.Click("UI/PanelBackground/Language");
			driver.Click("UI/PanelLangue/ru");
			Assert.Equal("Русский", Text("UI/PanelBackground/Language/Label"));
			// Russian switches the language label to the Cyrillic font.
			Assert.Equal("Font_Cyrillic", Get<UILabel>("UI/PanelBackground/Language/Label").font.name);
			driver.Click("UI/PanelChallenge/Easy");
			driver.Click("UI/PanelChallengeEasy/Pack1");
			driver.Click("UI/PanelLevel/Grid/0");
			WordScript row = Row(0);
			// The Russian level 1 - 1 is built from the Russian pack: the first row's length must
			// equal the first word of levels[0] loaded for ru, Easy, pack 1.
			Assert.True(ManagerPref.Instance.LoadPack(GlobalEnums.enumLanguage.ru, GlobalEnums.enumDifficulty.Easy, 1).levels[0].words[0].Length == row.nbLetter);
			Assert.Equal(string.Concat(ManagerPref.Instance.currentPack.levels[0].words[0]), string.Concat(row.listLetters));
			Assert.Empty(errors);
		}

		[Fact]
		public void ALanguageChosenInTheShopComesBackToTheShop()
		{
			Returning();
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Shop");
			driver.Click("UI/PanelBackground/Language");
			// A language picked from the shop returns to the shop, and the menu behind it is still
			// intact after Back.
			driver.Click("UI/PanelLangue/fr");
			Assert.Equal(P.Shop, Panel);
			driver.Click("UI/PanelShop/Back");
			Assert.Equal(P.Menu, Panel);
			Assert.NotNull(driver.Find("UI/PanelMenu/Challenge"));
			driver.Key("Escape");
			Assert.Equal(P.Main, Panel);
			Assert.Empty(errors);
		}

		[Fact]
		public void ALanguageChosenOnALevelGridShowsThatLanguagesProgress()
		{
			Returning();
			// English progress opens level index 2 and French has none, so after the switch the
			// same button is locked and the grid reads 0%.
			Progress("Easy", 1, 2);
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Challenge");
			driver.Click("UI/PanelChallenge/Easy");
			driver.Click("UI/PanelChallengeEasy/Pack1");
			Assert.True(Get<ButtonLevelScript>("UI/PanelLevel/Grid/2").unlock);
			driver.Click("UI/PanelBackground/Language");
			driver.Click("UI/PanelLangue/fr");
			Assert.Equal(P.Level, Panel);
			Assert.False(Get<ButtonLevelScript>("UI/PanelLevel/Grid/2").unlock);
			Assert.Equal("0%", Text("UI/PanelLevel/Percent"));
		}

		[Fact]
		public void TheSoundButtonIsSavedAndSilencesTheGame()
		{
			Returning();
			Start("Home");
			// Sound off switches the button sprite and saves settings with its first flag False.
			driver.Click("UI/PanelMain/Sound");
			Assert.Equal("BTN_Volume_OFF", Get<UISprite>("UI/PanelMain/Sound").spriteName);
			Assert.Equal("False,True,", PlayerPrefs.GetString("settings"));
			// This Escape opens the quit panel. With sound off, no clip is loaded for it and
			// play3DSound returns null.
			driver.Key("Escape");
			Assert.Null(SoundManager.Instance.effect.clip);
			Assert.Null(SoundManager.Instance.play3DSound(SoundType.clap));
			driver.Click("UI/PanelQuit/QuitNo");
			driver.Click("UI/PanelMain/Sound");
			driver.Key("Escape");
			// With sound back on, the same Escape plays the clip named steam.
			Assert.Equal("steam", SoundManager.Instance.effect.clip.name);
		}

		[Fact]
		public void ShareFacebookMoreGamesAndThePartnerLogoAskThePlugin()
		{
			Returning();
			Start("Home");
			// All five clicks run inside one Printed call, so the checks below look for each
			// plugin call in the same output.
			string printed = Printed(() =>
			{
				foreach (string button in new[] { "Share", "Facebook", "MoreGames", "OtherGames", "PartnerLogo" })
					driver.Click("UI/PanelMain/" + button);
			});
			Assert.Contains("[Plugin] share Share SHUFFLE | Play SHUFFLE with me! | I am playing SHUFFLE", printed);
			Assert.Contains("https://store.example/app/com.example.game.shuffle", printed);
			Assert.Contains("[Plugin] showFacebook", printed);
			Assert.Contains("[Plugin] showMoreGames", printed);
			Assert.Contains("[Plugin] showOtherGames", printed);
			Assert.Contains("[Plugin] showWeb Magazine One https://www.magazine-one.example/", printed);
		}
	}
}
