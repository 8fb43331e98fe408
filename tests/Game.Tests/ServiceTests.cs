/*
 * Drives the store, cloud save, sign-in, achievement, reminder and A/B-group services through UI
 * clicks, then checks their effects on Vars, ManagerPref, PlayerPrefs and the text the plugin
 * prints. Each test sets saved state with the GameTest helpers before Start, clicks scene paths
 * with driver and reads the results back. Printed captures what a block prints, so plugin calls
 * can be asserted as text. Several tests call Quit(true) and then Start again to check what
 * survives between sessions and devices.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ServiceTests : GameTest
	{
		/// <summary>
		/// Opens the coin-pack panel from the home screen, so the caller must already be on
		/// PanelMain.
		/// </summary>
		void OpenBuyCoins()
		{
			driver.Click("UI/PanelMain/Shop");
			driver.Click("UI/PanelShop/BuyCoins");
		}

		[Fact]
		public void ACoinPackIsPaidOnlyWhenTheStoreSaysSo()
		{
			Returning();
			User(30);
			Start("Home");
			OpenBuyCoins();
			// Before the store answers, a pack click only asks the plugin: coins stay at 30 and no
			// dialog opens.
			string printed = Printed(() => driver.Click("UI/PanelBuyCoins/Pack1"));
			Assert.Contains("[Plugin] buyInApp com.renrivan.game.ios.Shuffle.InApp1", printed);
			Assert.Equal(30, Vars.coins);
			Assert.False(Get<dialScript>("UI/PanelDial").isShow);

			// Once the store reports payment, Pack2 credits its 3000 coins: 30 + 3000 = 3030. The
			// total is saved as the first comma field of "user" and shown with a thousands
			// separator.
			PluginScript.Instance.answerPaidForTests(true);
			driver.Click("UI/PanelBuyCoins/Pack2");
			Assert.Equal(3030, Vars.coins);
			Assert.StartsWith("3030,", PlayerPrefs.GetString("user"));
			Assert.Equal("3,030", Text("UI/PanelBuyCoins/Coins"));
			Assert.Equal("+ 3000", Text("UI/PanelDial/LabelNextSprite"));
			Assert.Equal("You bought 3000 coins!", Text("UI/PanelDial/Label2"));
			Assert.Empty(errors);
		}

		[Fact]
		public void ANewDeviceGetsBackWhatTheCloudKept()
		{
			Returning();
			User(1000, 1);
			Progress("Easy", 2, 3);
			PlayerPrefs.SetInt("TimeAttack|en|Medium", 7);
			PlayerPrefs.Save();
			Start("Home");
			driver.Click("UI/PanelMain/Shop");
			driver.Click("UI/PanelShop/BuyAll");
			// BuyAll costs 120 here, taking 1000 down to 880.
			Assert.Equal(880, Vars.coins);

			// The same player on a new device: no PlayerPrefs, the same cloud; then Play, Pause, Home.
			Quit(true);
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelGame/Pause");
			driver.Click("UI/PanelPause/Home");
			// Coins, hints, the furthest Easy pack and level, and the Medium time-attack score all
			// come back after the Play/Pause/Home round trip.
			Assert.Equal(880, Vars.coins);
			Assert.Equal(2, Vars.hint_all);
			Assert.Equal(2, ManagerPref.Instance.load_max_pack(GlobalEnums.enumLanguage.en, GlobalEnums.enumDifficulty.Easy));
			Assert.Equal(3, ManagerPref.Instance.load_max_level(GlobalEnums.enumLanguage.en, GlobalEnums.enumDifficulty.Easy));
			Assert.Equal(7, ManagerPref.Instance.loadScoreTimeAttack(GlobalEnums.enumLanguage.en, GlobalEnums.enumDifficulty.Medium));
			Assert.Empty(errors);
		}

		[Fact]
		public void MergingTwoDevicesTakesTheFurtherPackWithItsOwnLevel()
		{
			// One device reaches Easy pack 1 level 3 and the other pack 2 level 0. The merge keeps
			// pack 2 with its own level 0 rather than the larger level 3.
			Progress("Easy", 1, 3);
			Start("Home");
			Quit(true);
			Progress("Easy", 2, 0);
			Start("Home");
			Assert.Equal(2, PlayerPrefs.GetInt("max_pack|en|Easy"));
			Assert.Equal(0, PlayerPrefs.GetInt("max_level|en|Easy"));
		}

		[Fact]
		public void TheCoinsOfTheTimeAwayDoNotHideAnotherDevicesProgress()
		{
			Returning();
			User(1000);
			Start("Home");
			Progress("Easy", 2, 0);
			driver.Click("UI/PanelMain/Shop");
			driver.Click("UI/PanelShop/BuyAll");

			// After the restart, both the pack 2 progress and the 880 coins saved before must
			// still be there.
			Quit(true);
			Returning(12);
			Start("Home");
			Assert.Equal(2, PlayerPrefs.GetInt("max_pack|en|Easy"));
			Assert.Equal(880, Vars.coins);
		}

		[Fact]
		public void ThePlayGamesDialogSignsOutAndInAfterAGame()
		{
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelGame/Pause");
			driver.Click("UI/PanelPause/Home");
			driver.Click("UI/PanelMain/PlayGames");
			// The player is signed in at start, so the button offers sign-out. Each click toggles
			// the state, the label, the leaderboard button's collider and the main-menu sprite.
			Assert.Equal("Sign out", Text("UI/PanelDial/GSConnect/Label"));
			driver.Click("UI/PanelDial/GSConnect");
			Assert.False(AndroidPlugin.GameServices.isSignedIn());
			Assert.Equal("Sign in", Text("UI/PanelDial/GSConnect/Label"));
			Assert.False(Get<BoxCollider>("UI/PanelDial/GSLeaderboard").enabled);
			Assert.Equal("playgames", Get<UISprite>("UI/PanelMain/PlayGames").spriteName);
			driver.Click("UI/PanelDial/GSConnect");
			Assert.True(AndroidPlugin.GameServices.isSignedIn());
			Assert.Equal("playgamesOn", Get<UISprite>("UI/PanelMain/PlayGames").spriteName);
			Assert.Contains("[Plugin] showLeaderboards", Printed(() => driver.Click("UI/PanelDial/GSLeaderboard")));
			Assert.Empty(errors);
		}

		[Fact]
		public void AchievementsAreSubmittedOnceTheirValuesReachTheMaximumAfterTheFirstSync()
		{
			AchievmentPlayerPref achievements = null;
			string printed = Printed(() =>
			{
				Start("Home");
				achievements = Get<AchievmentPlayerPref>("Achievements");
				// Values set right after Start: coins go to 1000 and the first level counter to 3.
				achievements.observers[0].preference.f.Set(1000);
				achievements.observersArrayInt[0].preference.f[0] = 3;
			});
			Assert.DoesNotContain("submitAchievement", printed);
			// Nothing is sent until the first sync; ten seconds later both achievements go out.
			printed = Printed(() => driver.Wait(10f));
			Assert.Contains("[Plugin] submitAchievement ach_coins_1000", printed);
			Assert.Contains("[Plugin] submitAchievementIncrement ach_levels +3 = 3", printed);
			// Raising the counter from 3 to 5 sends only the difference, +2, on the next sync.
			achievements.observersArrayInt[0].preference.f[0] = 5;
			printed += Printed(() => driver.Wait(5f));
			Assert.Contains("[Plugin] submitAchievementIncrement ach_levels +2 = 5", printed);
			Assert.DoesNotContain("ach_shared", printed);
		}

		[Fact]
		public void SevenRemindersAreScheduledWithTheTranslatedTexts()
		{
			Start("Home");
			Assert.Equal(7, AndroidPlugin.Alerts.scheduled.Count);
			// Index 4 is the fifth reminder; its title fills the "%1s" placeholder of the
			// translated message.
			AndroidPlugin.Alerts.Alert fifth = AndroidPlugin.Alerts.scheduled[4];
			Assert.Equal("Notif/21j", fifth.tag);
			Assert.Equal("SHUFFLE", fifth.title);
			Assert.Equal(BaseTextManager.GetText("res_notif_1").Replace("%1s", "SHUFFLE"), fifth.message);
			Assert.DoesNotContain("%1s", fifth.message);
			long inMillis = fifth.timeMillis - AndroidPlugin.Alerts.currentTimeMillis();
			// The delay must fall within one minute below 21 times that interval, allowing for the
			// time spent since scheduling.
			Assert.InRange(inMillis, 21L * 82800000 - 60000, 21L * 82800000);
			// Pausing after clear must schedule all seven reminders again.
			AndroidPlugin.Alerts.clear();
			Engine.Pause(true);
			Assert.Equal(7, AndroidPlugin.Alerts.scheduled.Count);
		}

		[Fact]
		public void TheABTestingGroupIsDrawnOnceKeptAndTracked()
		{
			string printed = Printed(() => Start("Home"));
			// The drawn group is read back from PlayerPrefs and must appear in the tracking call.
			int group = PlayerPrefs.GetInt("abtesting_group");
			Assert.Contains("[Plugin] track ABTesting/group" + group + "/version1", printed);
			Engine.Reset();
			// With a stored group of 2 after a reset, that group is used instead of drawing a new
			// one.
			PlayerPrefs.SetInt("abtesting_group", 2);
			Assert.Contains("[Plugin] track ABTesting/group2/version1", Printed(() => Start("Home")));
		}

		[Fact]
		public void AGroupZeroPlayerStaysInGroupZero()
		{
			PlayerPrefs.SetInt("abtesting_group", 0);
			PlayerPrefs.Save();
			// A stored group of 0 must hold over three restarts, each tracked as group0.
			for (int i = 0; i < 3; i++)
			{
				Quit();
				Assert.Contains("[Plugin] track ABTesting/group0/version1", Printed(() => Start("Home")));
			}
		}
	}
}
