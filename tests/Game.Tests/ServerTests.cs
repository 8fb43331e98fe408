/*
 * Tests the network paths: coupon redemption, the intro's promoted-game list with its disk cache,
 * and the app-of-the-day icon. Each test gets its own StandInServer on a free loopback port, and
 * WWW_BASE points the game at it. A test can repoint WWW_BASE to a hand-made listener or to port
 * 1, then call Engine.Reset and Start again to reach the cache or error paths. OfflineTests
 * repeats the coupon and intro steps in a class that sets no WWW_BASE.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The servers the code names, reached through WWW_BASE on the stand-in server.</summary>
	public class ServerTests : GameTest
	{
		/// <summary>
		/// Started in the constructor and disposed before the base class, so it lives for one test.
		/// </summary>
		readonly StandInServer server;

		public ServerTests()
		{
			// Binding port 0 lets the system choose a free port; the listener is stopped at once
			// so that the server can bind that port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			server = new StandInServer(port);
			server.Start();
			// WWW_BASE is process-wide, and it is set before any scene starts.
			Environment.SetEnvironmentVariable("WWW_BASE", server.BaseUrl);
		}

		public override void Dispose()
		{
			// The server is stopped before the base teardown runs.
			server.Dispose();
			base.Dispose();
		}

		void EnterCoupon(string code)
		{
			driver.Click("UI/PanelMain/Play");
			// Ten clicks on PieceSecret open the coupon panel.
			for (int i = 0; i < 10; i++) driver.Click("UI/PanelMenu/PieceSecret");
			Assert.True(Get<ticketScript>("UI/PanelTicket").isShow);
			Assert.Equal("Enter coupon ID", Text("UI/PanelTicket/Input"));
			driver.Type("UI/PanelTicket/Input", code);
			driver.Click("UI/PanelTicket/BtnTicketYes");
		}

		[Fact]
		public void ACouponGivesTheCoinsTheServerGivesForIt()
		{
			Returning();
			User(30);
			Start("Home");
			EnterCoupon("welcome");
			// 30 starting coins plus the 100 the server gives for welcome make 130, which is also
			// saved at the start of the user string.
			Assert.Equal(130, Vars.coins);
			Assert.StartsWith("130,", PlayerPrefs.GetString("user"));
			Assert.Equal("+ 100", Text("UI/PanelDial/LabelNextSprite"));
			// After redemption the ticket panel is closed and a dialog shows the reward;
			// afterwards Escape must behave as on the plain main panel.
			Assert.False(driver.Find("UI").transform.Find("PanelTicket").gameObject.activeSelf);
			driver.Click("UI/PanelDial/Close");
			driver.Key("Escape");
			Assert.Equal(GlobalEnums.enumGameUIRoot.Main, ManagerHome.Instance.currentPanel);
			driver.Key("Escape");
			Assert.Equal(GlobalEnums.enumGameUIRoot.Quit, ManagerHome.Instance.currentPanel);
			Assert.Empty(errors);
		}

		[Fact]
		public void AnUnknownCouponShowsTheErrorDialog()
		{
			Returning();
			User(30);
			Start("Home");
			EnterCoupon("NOPE");
			// An unknown code leaves the 30 coins untouched and shows the error text.
			Assert.Equal(30, Vars.coins);
			Assert.Equal("Error. Try again please", Text("UI/PanelDial/Label2"));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ACouponAnsweredOnlyAfterASecondRequestIsCreditedOnce(bool pressedTwice)
		{
			Returning();
			User(30);
			Start("Home");
			// A coupon server that holds the first request until the retry or a second press sends another, then answers both.
			TcpListener slow = new TcpListener(IPAddress.Loopback, 0);
			slow.Start();
			// WWW_BASE now points at this listener, so the coupon request goes here instead of to
			// the server.
			Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port);
			// A background thread cannot keep the process alive if the second connection never
			// comes.
			new Thread(() =>
			{
				// Both connections are accepted before either is read, so the first request gets
				// no answer until a second one arrives.
				TcpClient[] requests = { slow.AcceptTcpClient(), slow.AcceptTcpClient() };
				foreach (TcpClient request in requests)
				{
					request.GetStream().Read(new byte[4096], 0, 4096);
					// Each request gets a 200 reply with the three-byte body 100, the coin amount.
					request.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 3\r\nConnection: close\r\n\r\n100"));
					request.Close();
				}
			}) { IsBackground = true }.Start();
			EnterCoupon("welcome");
			if (pressedTwice) driver.Click("UI/PanelTicket/BtnTicketYes");
			// Two answers arrive with or without the extra press, yet 30 + 100 = 130 shows that
			// only one is credited.
			driver.Wait(5f);
			slow.Stop();
			Assert.Equal(130, Vars.coins);
		}

		[Fact]
		public void TheIntroListsThePromotedGamesAndGoesOnToHome()
		{
			Start("Intro");
			Transform grid = driver.Find("IntroRoot/ScrollView/Grid").transform;
			Assert.Equal(3, grid.childCount);
			Assert.Equal("Example Word Search", Text("IntroRoot/ScrollView/Grid/0000button/Name"));
			Assert.Equal(64, Get<UITexture>("IntroRoot/ScrollView/Grid/0000button/Icon").mainTexture.width);
			// Each of the three promoted games leaves one file in the introimgcache folder under
			// data.
			Assert.Equal(3, Directory.GetFiles(Path.Combine(data, "introimgcache")).Length);
			string printed = Printed(() => driver.Click("IntroRoot/ScrollView/Grid/0001button"));
			Assert.Contains("[Plugin] track IntroScreen/Click/com.example.puzzle.two", printed);
			Assert.Contains("Click PreHome OK !", printed);
			Assert.Contains("[Application] OpenURL https://store.example/app/com.example.puzzle.two", printed);
			// After the wait, the loading progress must read 100% before Play is pressed.
			driver.Wait(3f);
			Assert.Equal("100%", Text("IntroRoot/Loading/Progress"));
			printed = Printed(() => driver.Click("IntroRoot/Play"));
			Assert.Contains("IntroScreen/PlayButton/ClickedItem", printed);
			Assert.Equal("Home", Application.loadedLevelName);
			Assert.Contains("Dalrevan Request : OK motsmeles", printed);
			Assert.Empty(errors);
		}

		[Fact]
		public void TheIntroKeepsItsListAQuarterOfAnHourAndFallsBackOnItAfterThreeRetries()
		{
			Start("Intro");
			// The first Start has written the list to this cache file.
			string cache = Path.Combine(data, "mmusiaprehomejsoncache");
			Assert.True(File.Exists(cache));
			// Nothing answers on port 1 here, so the restarted Intro must build its three entries
			// from the fresh cache.
			Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:1");
			Engine.Reset();
			Start("Intro");
			Assert.Equal(3, driver.Find("IntroRoot/ScrollView/Grid").transform.childCount);

			// Backdating the file by 16 minutes makes it older than a quarter hour, so the Intro
			// requests the list again. Exactly four errors are logged, and the old cache still
			// fills the grid.
			File.SetLastWriteTime(cache, DateTime.Now.AddMinutes(-16));
			Engine.Reset();
			Start("Intro");
			driver.Wait(2f);
			Assert.Equal(4, errors.Count);
			Assert.Equal(3, driver.Find("IntroRoot/ScrollView/Grid").transform.childCount);
		}

		[Fact]
		public void TheAppOfTheDayIconIsCachedShownAndOpens()
		{
			Returning();
			Start("Home");
			driver.Wait(1f);
			// The icon must show both in the UITexture and in the RawImage, and it is saved once
			// to imgcache.
			UITexture icon = Get<UITexture>("UI/PanelMain/AppOfDay_Texture");
			Assert.True(icon.enabled);
			Assert.Equal(64, icon.mainTexture.width);
			Assert.Equal(64, driver.Find("UI/PanelMain/AppOfDay_Image").GetComponent<UnityEngine.UI.RawImage>().texture.width);
			Assert.Single(Directory.GetFiles(Path.Combine(data, "imgcache")));
			string printed = Printed(() => driver.Click("UI/PanelMain/AppOfDay_Texture"));
			Assert.Contains("logAppOfDayClick 42", printed);
			Assert.Contains("[Application] OpenURL https://store.example/app/com.example.puzzle.one", printed);

			// Next time the icon comes from the disk, with no server.
			Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:1");
			// After Engine.Reset, a new Start with a base URL that does not answer must load the
			// icon from imgcache.
			Engine.Reset();
			Start("Home");
			driver.Wait(1f);
			Assert.Equal(64, Get<UITexture>("UI/PanelMain/AppOfDay_Texture").mainTexture.width);
		}
	}

	/// <summary>Without WWW_BASE the same steps take the code's error paths.</summary>
	public class OfflineTests : GameTest
	{
		[Fact]
		public void WithoutTheServerTheCouponAndTheIntroFailWithoutACrash()
		{
			Returning();
			Start("Intro");
			// Without a server the intro grid is empty, and Play logs NOTClickedItem but still
			// reaches Home.
			Assert.Equal(0, driver.Find("IntroRoot/ScrollView/Grid").transform.childCount);
			Assert.Contains("IntroScreen/PlayButton/NOTClickedItem", Printed(() => driver.Click("IntroRoot/Play")));
			Assert.Equal("Home", Application.loadedLevelName);
			// Errors logged so far are cleared, so the final check covers only the coupon step.
			errors.Clear();
			driver.Click("UI/PanelMain/Play");
			for (int i = 0; i < 10; i++) driver.Click("UI/PanelMenu/PieceSecret");
			driver.Type("UI/PanelTicket/Input", "WELCOME");
			driver.Click("UI/PanelTicket/BtnTicketYes");
			// The failed request shows the same error dialog as an unknown code and keeps the 30
			// coins, with no error logged.
			Assert.Equal("Error. Try again please", Text("UI/PanelDial/Label2"));
			Assert.Equal(30, Vars.coins);
			Assert.Empty(errors);
		}
	}
}
