// The console host's scenes, built in code with the objects and names the scripts look up: what the engine would
// load from the scene files. Build list: 0 Intro, 1 DialogDemo, 2 Home (the intro loads index 2), 3 Game.
using System.Collections.Generic;
using Metrics;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;
using B = GlobalEnums.enumGameButtonType;

namespace Host
{
	/// <summary>
	/// Each scene builder runs when the engine loads its scene, creating objects and wiring the
	/// references that the game scripts would otherwise get from serialized scene data.
	/// </summary>
	public static class Scenes
	{
		/// <summary>Levels in each pack file of Assets/Resources/levels.</summary>
		public const int LevelsByPack = 4;

		/// <summary>
		/// The index and name pairs form the build list; loads by index, as the intro's load of 2,
		/// resolve through these numbers.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene(0, "Intro", Intro);
			Engine.RegisterScene(1, "DialogDemo", DialogDemo);
			Engine.RegisterScene(2, "Home", Home);
			Engine.RegisterScene(3, "Game", Game);
		}

		/// <summary>
		/// Builds the intro screen: a camera, the logo textures, the caption, a list template, a
		/// scroll view with a grid, a loading bar and a Play button.
		/// </summary>
		static void Intro()
		{
			Add<Camera>(Obj("Camera", null));
			GameObject root = Obj("IntroRoot", null);
			Add<UIRoot>(root);
			MagmaIntroScreen intro = root.AddComponent<MagmaIntroScreen>();
			intro.forDalrevan = true;
			intro.PackageName = "com.example.game.shuffle";
			// Each logo gets a placeholder texture named after it and starts inactive.
			GameObject Logo(string name)
			{
				GameObject go = Obj(name, root, 0, 200);
				Add<UITexture>(go, t => t.mainTexture = Art(name));
				go.SetActive(false);
				return go;
			}
			intro.MagmaLogo = Logo("MagmaLogo");
			intro.MagmaDalrevanLogo = Logo("PartnerLogo");
			intro.NotreTempsLogo = Logo("PartnerLogoEurope");
			intro.BelAgeLogo = Logo("PartnerLogoCanada");
			intro.GoodTimesLogo = Logo("PartnerLogoEnglish");
			intro.MagmaTop = Obj("Top", root, 0, 150);
			intro.lblFrom = Label("LabelFrom", intro.MagmaTop, "").gameObject;
			Add<MoreGamesFromLabel>(intro.lblFrom);
			Add<PartnershipLabel>(Label("LabelPartnership", intro.MagmaTop, "", 0, -30).gameObject);
			intro.logo = Add<UITexture>(Obj("Caption", root, 0, 100));
			intro.logoEn = Art("caption_en");
			intro.logoFr = Art("caption_fr");
			intro.logoNl = Art("caption_nl");

			// A prefab holding a collider, an IntroScreenButton, an icon texture and a name label,
			// handed to the intro as its list template.
			GameObject button = Prefab("GameButton");
			Add<BoxCollider>(button);
			IntroScreenButton isb = Add<IntroScreenButton>(button);
			isb.icon = Add<UITexture>(Obj("Icon", button));
			isb.label = Label("Name", button, "", 0, -60);
			intro.prefabButtonForList = button;

			intro.uiScrollView = Obj("ScrollView", root, 0, -20);
			Add<UIPanel>(intro.uiScrollView);
			Add<UIDraggablePanel>(intro.uiScrollView);
			intro.wrapContent = Obj("Grid", intro.uiScrollView, -200, 0);
			Add<UIGrid>(intro.wrapContent);
			intro.uiSlider = Add<UISlider>(Obj("Loading", root, 0, -180));
			intro.labelProgress = Label("Progress", intro.uiSlider.gameObject, "0%");
			// Clicking Play sends loadNextScene to the root, where MagmaIntroScreen sits.
			Add<UIButtonMessage>(Clickable("Play", root, 0, -250), m =>
			{
				m.target = root;
				m.functionName = "loadNextScene";
			});
		}

		/// <summary>
		/// Builds one clickable per value of DialogButton.buttonType, each named after its value,
		/// under the dialog box, and hands them to the demo script in enum order.
		/// </summary>
		static void DialogDemo()
		{
			GameObject root = Obj("DemoRoot", null);
			DialogBoxDemoControlScript demo = Add<DialogBoxDemoControlScript>(root);
			demo.dialbox = Add<DialogBox>(Obj("DialogBox", root));
			List<DialogButton> buttons = new List<DialogButton>();
			foreach (DialogButton.buttonType t in System.Enum.GetValues(typeof(DialogButton.buttonType)))
			{
				GameObject go = Clickable(t.ToString(), demo.dialbox.gameObject);
				buttons.Add(Add<DialogButton>(go, b => b.type = t));
			}
			demo.buttons = buttons.ToArray();
		}

		/// <summary>The managers both scenes hold; the copies of a second load destroy themselves.</summary>
		static void Managers()
		{
			// The camera is created here; Home later finds it by the name "Camera" to attach
			// CameraRatio.
			Add<Camera>(Obj("Camera", null));
			// ManagerPref gets the pack size that matches the level files, LevelsByPack levels per
			// pack.
			Add<ManagerPref>(Obj("ManagerPref", null), p => p.levelAmountByPack = LevelsByPack);

			GameObject sound = Obj("SoundManager", null);
			Add<AudioSource>(Obj("MusicA", sound));
			Add<AudioSource>(Obj("MusicB", sound));
			Add<AudioSource>(Obj("Effect", sound));
			GameObject audio3D = Prefab("Audio3D");
			Add<AudioSource>(audio3D);
			Add<Audio3DSound>(audio3D);
			Add<SoundManager>(sound, s =>
			{
				s.listSound = new List<AudioClip>();
				// One half-second clip per SoundType name, added in enum order.
				foreach (string clip in System.Enum.GetNames(typeof(SoundType))) s.listSound.Add(new AudioClip { name = clip, length = 0.5f });
				s.pf3DAudio = audio3D;
			});

			// Every call makes a new prefab holding a UIFont, so each language entry gets its own
			// font object.
			UIFont Font(string name) { return Add<UIFont>(Prefab(name)); }
			UIFont latin = Font("Font_Latin");
			Add<fontManager>(Obj("FontManager", null), f =>
			{
				f.listFontRef = new List<UIFont> { Font("Font_Reference") };
				f.listFontReplacement = new List<FontReplace>();
				// ButtonLanguageScript takes the Cyrillic font at 1, the Greek at 2 and the default, last, at 6.
				string[] lngs = { "zhcn", "ru", "el", "ja", "ko", "iw", "default" };
				string[] fonts = { "Font_Chinese", "Font_Cyrillic", "Font_Greek", "Font_Japanese", "Font_Korean", "Font_Hebrew", null };
				// A null font name reuses the Latin font: the "default" entry at index 6 gets
				// latin, while "ru" at index 1 gets a new Font_Cyrillic.
				for (int i = 0; i < lngs.Length; i++)
					f.listFontReplacement.Add(new FontReplace { lng = lngs[i], listFont = new List<UIFont> { fonts[i] == null ? latin : Font(fonts[i]) } });
			});
		}

		/// <summary>
		/// A panel has a UIPanel and a disabled TweenPosition for sliding; the active state is set
		/// after the components are added.
		/// </summary>
		static GameObject Panel(string name, GameObject parent, bool active, float x = 0, float y = 0)
		{
			GameObject go = Obj(name, parent, x, y);
			Add<UIPanel>(go);
			Tween<TweenPosition>(go);
			go.SetActive(active);
			return go;
		}

		/// <summary>A sliding panel with its back button, whose anchor PanelScript switches.</summary>
		static GameObject MenuPanel(string name, GameObject parent, bool withBack = true)
		{
			// Menu panels start inactive at local x 1000, beyond the 500 that Driver's Screen
			// prints under a root at the origin.
			GameObject go = Panel(name, parent, false, 1000);
			PanelScript ps = Add<PanelScript>(go);
			if (withBack)
			{
				GameObject back = HomeButton("Back", go, B.Back, null, -350, 200);
				// The anchor is added to the back button so PanelScript can switch it through the
				// reference stored next.
				Add<UIAnchor>(back);
				ps.back = back.GetComponent<UIButton>();
			}
			return go;
		}

		static GameObject Coins(GameObject parent)
		{
			return Label("Coins", parent, "0", 330, 200).gameObject;
		}

		/// <summary>The dialog panel both scenes hold, named as the scripts find it.</summary>
		static dialScript Dial(GameObject root, bool home)
		{
			// The dialog panel starts active but parked at y -450, below the printed area.
			GameObject panel = Panel("PanelDial", root, true, 0, -450);
			dialScript d = panel.AddComponent<dialScript>();
			d.label1 = Label("Label1", panel, "", 0, 60);
			d.label2 = Label("Label2", panel, "", 0, 20);
			d.labelNextSprite = Label("LabelNextSprite", panel, "", 40, -40);
			d.labelBottom = Label("LabelBottom", panel, "", 30, -110);
			GameObject check = Obj("Checkbox", panel, -60, -110);
			Add<BoxCollider>(check);
			d.checkbox = Add<UICheckbox>(check);
			Sprite("Check", check, "ELM_Checkbox");
			// Side buttons are game buttons of type None with the sprite name cleared, so the
			// screen dump shows no sprite for them until one is set.
			UISprite Side(string name, float x)
			{
				GameObject go = GameButton(name, panel, B.None, null, x, -40);
				UISprite s = go.GetComponent<UISprite>();
				s.spriteName = string.Empty;
				return s;
			}
			d.spriteLeft = Side("SpriteLeft", -60);
			d.spriteRight = Side("SpriteRight", 60);
			GameObject close = Clickable("Close", panel, 180, 90);
			Add<ButtonBack>(close);
			d.button = close.GetComponent<UIButton>();
			// In Home these are home buttons with translated labels; in Game they are plain
			// clickables at x 2000, outside the printed area, carrying a translated label added
			// separately.
			GameObject GS(string name, B type, string key, float y)
			{
				// Active, as dialScript reads their labels at Start; init() hides them in Home, the Game scene keeps them off screen.
				GameObject go = home ? HomeButton(name, panel, type, key, 0, y) : Clickable(name, panel, 2000, y);
				if (!home) Label("Label", go, key, 0, 0, true);
				return go;
			}
			GameObject connect = GS("GSConnect", B.GSConnect, "res_google_connect", 50);
			d.GSconnect = connect.GetComponent<UIButton>();
			d.goGSconnect = connect;
			d.GSachiev = GS("GSAchievements", B.GSAchievements, "res_achievements", 0).GetComponent<UIButton>();
			d.GSleaderB = GS("GSLeaderboard", B.GSLeaderboard, "res_leaderboard", -50).GetComponent<UIButton>();
			// Home's is the Play Games button of the main panel, set once that is built.
			if (!home) d.playGames_Button = Sprite("PlayGames", panel, "playgames", 2000, 140);
			return d;
		}

		static void Shop(GameObject shop, bool home)
		{
			shopScript s = Add<shopScript>(shop);
			s.labelCoins = Label("Coins", shop, "0", 330, 200);
			// Each effect sprite has a half-second tween that calls animationFinished on the shop
			// object when it ends.
			UISprite Effect(string name, float x)
			{
				UISprite sprite = Sprite(name, shop, "ELM_Shop_Effect", x, 120);
				TweenTransform tt = Tween<TweenTransform>(sprite.gameObject, 0.5f);
				tt.eventReceiver = shop;
				tt.callWhenFinished = "animationFinished";
				return sprite;
			}
			s.SpriteAll = Effect("EffectAll", -240);
			s.SpriteWord = Effect("EffectWord", -80);
			s.SpriteLetters = Effect("EffectLetters", 80);
			s.SpriteFirstLetter = Effect("EffectFirstLetter", 240);
			s.labelAll = Label("CountAll", shop, "0", -240, 150);
			s.labelWord = Label("CountWord", shop, "0", -80, 150);
			s.labelLetters = Label("CountLetters", shop, "0", 80, 150);
			s.labelFirstLetter = Label("CountFirstLetter", shop, "0", 240, 150);
			// Keys are read by the same index as the enum values, so enumButtonShop must have no
			// more than these six values or keys[i] throws.
			string[] keys = { "res_hint_all", "res_hint_word", "res_hint_letters", "res_hint_first", "res_shop_all_hints", "res_shop_random" };
			int i = 0;
			foreach (GlobalEnums.enumButtonShop offer in System.Enum.GetValues(typeof(GlobalEnums.enumButtonShop)))
			{
				// Buttons sit 100 apart from x -250: the first at -250, the sixth at 250.
				GameObject go = Clickable("Buy" + offer, shop, -250 + 100 * i, 0);
				Label("Label", go, keys[i], 0, 0, true);
				Add<buttonShopScript>(go, b => b.buttonShop = offer);
				i++;
			}
			// The BuyCoins button uses the handler of the scene it lives in: HomeButtons in Home,
			// GameButtons in Game.
			if (home) HomeButton("BuyCoins", shop, B.BuyCoins, "res_buy_coins", 0, -150);
			else GameButton("BuyCoins", shop, B.BuyCoins, "res_buy_coins", 0, -150);
		}

		/// <summary>
		/// Four coin packs at x -240, -80, 80 and 240, each with an amount label and an empty price
		/// label that buyCoinsScript receives.
		/// </summary>
		static void BuyCoins(GameObject panel)
		{
			buyCoinsScript b = Add<buyCoinsScript>(panel);
			b.coins = Label("Coins", panel, "0", 330, 200);
			UILabel[] prices = new UILabel[4];
			int[] amounts = { 1000, 3000, 5000, 10000 };
			for (int i = 0; i < 4; i++)
			{
				GameObject go = Clickable("Pack" + (i + 1), panel, -240 + 160 * i, 0);
				Label("Label", go, amounts[i] + " coins");
				prices[i] = Label("Price", go, "", 0, -40);
				// n is the 1-based pack number: Pack2 ends its first id in 2 and its second in
				// 3000Coins, taken from amounts[1].
				int n = i + 1;
				Add<ButtonBuyCoins>(go, c =>
				{
					c.id = "com.renrivan.game.ios.Shuffle.InApp" + n;
					c.idWindowsPhone8 = "com.renrivan.game.Shuffle.InApp." + amounts[n - 1] + "Coins";
				});
			}
			b.price1 = prices[0];
			b.price2 = prices[1];
			b.price3 = prices[2];
			b.price4 = prices[3];
		}

		/// <summary>
		/// Builds the home scene: shared managers, home-only services, then the UI root with every
		/// panel registered on ManagerHome.
		/// </summary>
		static void Home()
		{
			Managers();
			Add<IOSLocalNotif>(Obj("LocalNotifications", null));
			Add<ABTesting>(Obj("ABTesting", null), a =>
			{
				a.ngroups = 2;
				a.repartitions = new[] { 1, 1 };
				a.version = "1";
			});
			Add<AppOfTheDayU5>(Obj("App Of Day Manager", null));
			Add<AchievmentPlayerPref>(Obj("Achievements", null), a =>
			{
				// One observer of each supported kind: a coin total toward 1000, an incremental
				// count over "levels_done" index 0 toward 10, and a "shared" flag; the 2D list
				// stays empty.
				a.observers = new List<AchievmentPlayerPref.ObservableInt> { new AchievmentPlayerPref.ObservableInt { achievment = "ach_coins_1000", maximum = 1000, preference = new ScriptFieldIntObservable() } };
				a.observersArrayInt = new List<AchievmentPlayerPref.ObservableArrayInt> { new AchievmentPlayerPref.ObservableArrayInt { achievment = "ach_levels", incremental = true, maximum = 10, preference = new ScriptFieldPlayerPreferenceArrayInt("levels_done"), index = 0 } };
				a.observersArray2DInt = new List<AchievmentPlayerPref.ObservableArray2DInt>();
				a.observersBool = new List<AchievmentPlayerPref.ObservableBool> { new AchievmentPlayerPref.ObservableBool { achievment = "ach_shared", preference = new ScriptFieldPlayerPreferenceBool("shared") } };
			});
			// The game services' console defines the incremental one.
			PluginScript.Instance.setAchievementMaximum("ach_levels", 10);

			GameObject root = Obj("UI", null);
			Add<UIRoot>(root);
			ManagerHome mh = root.AddComponent<ManagerHome>();

			// The dialog first: its Start clears it before mainScript's Start shows the coins for the time away.
			dialScript dial = Dial(root, true);
			// ManagerHome keeps each panel by its UIPanel component.
			mh.PanelDial = dial.GetComponent<UIPanel>();
			GameObject background = Panel("PanelBackground", root, true);
			UITexture backgroundTexture = Add<UITexture>(Obj("Background", background), t => t.mainTexture = Art("background", 800, 480));
			// The camera built in Managers is found by name and sizes the background texture.
			Add<CameraRatio>(GameObject.Find("Camera"), c => c.backgroundTexture = backgroundTexture);
			mh.PanelBackground = background.GetComponent<UIPanel>();

			// ---------- main ----------
			GameObject main = MenuPanel("PanelMain", root, false);
			main.SetActive(true);
			main.transform.localPosition = Vector3.zero;
			mainScript ms = Add<mainScript>(main);
			// The two F letters get distinct names, F_1 and F_2; each letter starts at x -600 with
			// sprite "Title_" plus its name and its own tween.
			string[] letters = { "S", "H", "U", "F_1", "F_2", "L", "E" };
			ms.letters = new GameObject[letters.Length];
			for (int i = 0; i < letters.Length; i++)
			{
				GameObject l = Obj(letters[i], main, -600, 163);
				Add<UISprite>(l, s => s.spriteName = "Title_" + l.name);
				Tween<TweenPosition>(l);
				ms.letters[i] = l;
			}
			UITexture title = Add<UITexture>(Obj("Title", main, 0, 100));
			UITexture partner = Add<UITexture>(Obj("PartnerLogo", main, 300, -200), t => t.mainTexture = Art("partner", 200, 100));
			Add<BoxCollider>(partner.gameObject);
			Add<DalrevanButton>(partner.gameObject);
			// SwitchTitle gets the title texture, the partner logo and one texture per language
			// variant to pick from.
			Add<SwitchTitle>(main, t =>
			{
				t.title = title;
				t.dalrevanLogo = partner;
				t.logo_en = Art("title_en");
				t.logo_fr = Art("title_fr");
				t.logo_nl = Art("title_nl");
				t.dalrevan_en = Art("partner_en", 200, 80);
				t.dalrevan_frfr = Art("partner_frfr", 200, 120);
				t.dalrevan_frca = Art("partner_frca", 200, 60);
			});
			Add<PartnershipLabel>(Label("LabelPartnership", main, "", 300, -150).gameObject);
			GameObject play = HomeButton("Play", main, B.Play, null, 0, 0);
			// The Play label is translated and carries a TextResize with target size 3.
			Add<TextResize>(Label("Label", play, "res_play", 0, 0, true).gameObject, t =>
			{
				t.resizeMe = true;
				t.targetSize = 3;
			});
			GameObject shopBtn = HomeButton("Shop", main, B.Shop, "res_shop", 0, -70);
			// The badge sprite and count sit on the Shop button at the same spot, 40 right and 20
			// up.
			Add<shopButton>(shopBtn, s =>
			{
				s.sprite = Sprite("Badge", shopBtn, "ELM_Badge", 40, 20);
				s.label = Label("BadgeCount", shopBtn, "", 40, 20);
			});
			// On the background, so the language can be chosen from every menu.
			GameObject language = HomeButton("Language", background, B.Language, null, -300, -200);
			UISprite arrow = Sprite("Arrow", language, "ELM_Arrow", 60, 0);
			// The arrow rotates to 180 degrees over 0.3 seconds.
			Tween<TweenRotation>(arrow.gameObject, 0.3f).to = new Vector3(0, 0, 180);
			Add<ButtonLanguageScript>(language, b =>
			{
				b.label = Label("Label", language, "");
				b.fleche = arrow;
			});
			GameObject sound = Clickable("Sound", main, -350, 200);
			Add<ButtonSoundScript>(sound, s => s.background = sound.GetComponent<UISprite>());
			HomeButton("Facebook", main, B.Facebook, null, -350, 130);
			HomeButton("Share", main, B.Share, "res_share", -350, 60);
			HomeButton("MoreGames", main, B.MoreGames, "res_more_games", 350, 60);
			HomeButton("OtherGames", main, B.OtherGames, null, 350, 130);
			GameObject gameCenter = HomeButton("GameCenter", main, B.GameCenter, null, 350, 200);
			// AvailableOnPlatform reads a flag per RuntimePlatform value; GameCenter is flagged
			// only for iPhone and PlayGames only for Android, and both share position 350, 200.
			Add<AvailableOnPlatform>(gameCenter, a => { a.available = new bool[16]; a.available[(int)RuntimePlatform.IPhonePlayer] = true; });
			GameObject services = HomeButton("PlayGames", main, B.GameServices, null, 350, 200);
			Add<AvailableOnPlatform>(services, a => { a.available = new bool[16]; a.available[(int)RuntimePlatform.Android] = true; });
			UISprite playGames = services.GetComponent<UISprite>();
			playGames.spriteName = "playgames";
			// The dialog's Play Games button is this main-panel sprite, set only now that it
			// exists.
			dial.playGames_Button = playGames;
			// The app of the day exists twice: as a clickable NGUI texture and as a UI RawImage
			// with a Button, both disabled at start.
			GameObject aotd = Clickable("AppOfDay_Texture", main, -250, -120);
			UITexture aotdTexture = Add<UITexture>(aotd, t => t.enabled = false);
			Add<AppOfTheDay>(aotd, a => a.spriteButton = aotdTexture);
			Add<ClickAOTD>(aotd);
			GameObject aotdRaw = Obj("AppOfDay_Image", main, -250, -180);
			Add<RawImage>(aotdRaw, r => r.enabled = false);
			Add<Button>(aotdRaw);
			Add<AppOfTheDayTexture>(aotdRaw);
			mh.PanelMain = main.GetComponent<UIPanel>();

			// ---------- mode menu ----------
			GameObject menu = MenuPanel("PanelMenu", root);
			// The menu's coin label comes from Coins, placed top right at 330, 200.
			Add<menuScript>(menu, m => m.labelCoins = Coins(menu).GetComponent<UILabel>());
			HomeButton("Challenge", menu, B.Challenge, "res_challenge", 0, 60);
			HomeButton("TimeAttack", menu, B.TimeAttack, "res_time_attack", 0, 0);
			HomeButton("Shop", menu, B.Shop, "res_shop", 0, -60);
			// On the menu, which ticketScript makes the current panel when the coupon panel closes.
			Add<PieceSecretScript>(Clickable("PieceSecret", menu, 250, -120));
			mh.PanelMenu = menu.GetComponent<UIPanel>();

			// ---------- challenge ----------
			GameObject challenge = MenuPanel("PanelChallenge", root);
			// Each difficulty button carries a Percent label at x 150 that challengeScript fills.
			challengeScript cs = Add<challengeScript>(challenge);
			GameObject easy = HomeButton("Easy", challenge, B.ChallengeEasy, "res_easy", 0, 80);
			GameObject medium = HomeButton("Medium", challenge, B.ChallengeMedium, "res_medium", 0, 0);
			GameObject hard = HomeButton("Hard", challenge, B.ChallengeHard, "res_hard", 0, -80);
			cs.easy = Label("Percent", easy, "", 150, 0);
			cs.medium = Label("Percent", medium, "", 150, 0);
			cs.hard = Label("Percent", hard, "", 150, 0);
			mh.PanelChallenge = challenge.GetComponent<UIPanel>();

			// Each difficulty gets its own pack panel with three buttons at x -200, 0 and 200,
			// numbered 1 to 3 and tagged with that difficulty's text key.
			UIPanel Packs(string name, string res)
			{
				GameObject panel = MenuPanel(name, root);
				panelChallengeScript pcs = Add<panelChallengeScript>(panel);
				buttonChallenge[] packs = new buttonChallenge[3];
				for (int i = 0; i < 3; i++)
				{
					GameObject go = HomeButton("Pack" + (i + 1), panel, B.None, null, -200 + 200 * i, 0);
					int n = i + 1;
					packs[i] = Add<buttonChallenge>(go, b =>
					{
						b.numPack = n;
						b.res = res;
						b.spriteLock = Sprite("Lock", go, "ELM_Lvl_Lock", 0, 40);
						b.labelDifficulty = Label("Label", go, "");
						b.labelPourcent = Label("Percent", go, "", 0, -40);
					});
				}
				pcs.btn1 = packs[0];
				pcs.btn2 = packs[1];
				pcs.btn3 = packs[2];
				return panel.GetComponent<UIPanel>();
			}
			mh.PanelChallengeEasy = Packs("PanelChallengeEasy", "res_easy");
			mh.PanelChallengeMedium = Packs("PanelChallengeMedium", "res_medium");
			mh.PanelChallengeHard = Packs("PanelChallengeHard", "res_hard");

			// The level panel gets a Level prefab, with a background sprite and a label, to fill
			// its grid with.
			GameObject level = MenuPanel("PanelLevel", root);
			GameObject levelButton = Prefab("Level");
			Add<BoxCollider>(levelButton);
			Add<ButtonLevelScript>(levelButton, b =>
			{
				b.background = Sprite("Background", levelButton, "ELM_Lvl");
				b.label = Label("Label", levelButton, "");
			});
			Add<PanelLevelScript>(level, p =>
			{
				p.grid = Obj("Grid", level);
				p.btnLevel = levelButton;
				p.labelPack = Label("Pack", level, "", 0, 180);
				p.pourcentage = Label("Percent", level, "", 200, 180);
				p.background = Sprite("Background", level, "ELM_Lvl_Background");
			});
			mh.PanelLevel = level.GetComponent<UIPanel>();

			// ---------- time attack ----------
			GameObject timeAttack = MenuPanel("PanelTimeAttack", root);
			TimeAttackScript ta = Add<TimeAttackScript>(timeAttack);
			// Each Best label is a child of its difficulty button, 150 to its right.
			ta.easy = Label("Best", HomeButton("Easy", timeAttack, B.TimeAttackEasy, "res_easy", 0, 80), "", 150, 0);
			ta.medium = Label("Best", HomeButton("Medium", timeAttack, B.TimeAttackMedium, "res_medium", 0, 0), "", 150, 0);
			ta.hard = Label("Best", HomeButton("Hard", timeAttack, B.TimeAttackHard, "res_hard", 0, -80), "", 150, 0);
			Label("Title", timeAttack, "res_best_score", 150, 150, true);
			mh.PanelTimeAttack = timeAttack.GetComponent<UIPanel>();

			// ---------- shop ----------
			GameObject shop = MenuPanel("PanelShop", root);
			Shop(shop, true);
			mh.PanelShop = shop.GetComponent<UIPanel>();
			GameObject buyCoins = MenuPanel("PanelBuyCoins", root);
			BuyCoins(buyCoins);
			mh.PanelBuyCoins = buyCoins.GetComponent<UIPanel>();

			// ---------- overlays ----------
			GameObject langue = Panel("PanelLangue", root, true, 0, 430);
			LanguageScript ls = Add<LanguageScript>(langue);
			GameObject closeLangue = Clickable("Close", langue, 180, 90);
			Add<ButtonBack>(closeLangue);
			ls.button = closeLangue.GetComponent<UIButton>();
			// Names come from the comma-separated "lang" resource and the position i is cast to
			// enumLanguage, so the file must list languages in enum order; six fit per row, so i =
			// 7 sits at x -150, y 0.
			string[] names = Resources.Load("lang").ToString().Split(',');
			for (int i = 0; i < names.Length; i++)
			{
				GlobalEnums.enumLanguage lng = (GlobalEnums.enumLanguage)i;
				GameObject go = Clickable(lng.ToString(), langue, -250 + 100 * (i % 6), 60 - 60 * (i / 6));
				Label("Label", go, names[i]);
				Add<LanguageButtons>(go, b => b.buttonLanguage = lng);
			}
			mh.PanelLanguage = langue.GetComponent<UIPanel>();

			// The coupon panel starts inactive at y -350; its Input label receives typed codes.
			GameObject ticket = Panel("PanelTicket", root, false, 0, -350);
			Add<ticketScript>(ticket, t => t.IDenter = Label("Input", ticket, "", 0, 40));
			HomeButton("BtnTicketYes", ticket, B.BtnTicketYes, "res_ok", -80, -40);
			HomeButton("BtnTicketNo", ticket, B.BtnTicketNo, "res_no", 80, -40);
			mh.PanelTicket = ticket.GetComponent<UIPanel>();

			GameObject quit = MenuPanel("PanelQuit", root, false);
			Label("Text", quit, "res_quit_text", 0, 60, true);
			HomeButton("QuitYes", quit, B.QuitYes, "res_yes", -80, -40);
			HomeButton("QuitNo", quit, B.QuitNo, "res_no", 80, -40);
			mh.PanelQuit = quit.GetComponent<UIPanel>();

		}

		/// <summary>
		/// Builds the game scene: shared managers, the word-row prefabs, then the game, pause, good
		/// job, shop, buy coins and dialog panels, each given to ManagerGame.
		/// </summary>
		static void Game()
		{
			Managers();
			GameObject root = Obj("UI", null);
			Add<UIRoot>(root);
			ManagerGame mg = Add<ManagerGame>(Obj("ManagerGame", null));

			// ---------- prefabs of a word row ----------
			GameObject letter = Prefab("Letter");
			Add<BoxCollider>(letter);
			Add<UIButton>(letter);
			Add<ButtonScript>(letter, b =>
			{
				b.background = Sprite("Background", letter, "ELM_Case_OFF");
				b.label = Label("Label", letter, "");
			});
			GameObject hintButton = Prefab("HintButton");
			Add<BoxCollider>(hintButton);
			Add<UIButton>(hintButton, b => b.tweenTarget = Sprite("Background", hintButton, "ELM_Hint_Target").gameObject);
			Add<hintButtonScript>(hintButton);
			GameObject book = Prefab("Livre");
			Add<BoxCollider>(book);
			Add<UISprite>(book, s => s.spriteName = "ELM_Book");
			UIButton bookButton = Add<UIButton>(book);
			Add<livreScript>(book);
			// The row prefab carries 60 by 60 cells and the letter, hint and book prefabs that
			// WordScript references.
			GameObject row = Prefab("WordRow");
			Add<WordScript>(row, w =>
			{
				w.cellWidth = 60;
				w.cellHeight = 60;
				w.letter = letter;
				w.hintButton = hintButton;
				w.livre = bookButton;
			});
			// Each coin is a sprite with a disabled TweenPosition and MoneyTombe, given to the
			// good job panel.
			GameObject coin = Prefab("Coin");
			Add<UISprite>(coin, s => s.spriteName = "ELM_Coin");
			Tween<TweenPosition>(coin);
			Add<MoneyTombe>(coin);

			// ---------- game ----------
			GameObject game = Panel("PanelGame", root, true);
			mg.wordPrefab = row;
			mg.wordsRoot = Obj("Words", game, -150, 150);
			mg.labelTimer = Label("Timer", game, "", 300, 200);
			mg.labelLevel = Label("Level", game, "", 0, 200);
			GameButton("Pause", game, B.Pause, null, -350, 200);
			GameButton("Shop", game, B.Shop, "res_shop", 350, 130);
			GameObject bar = Obj("HintBar", game, 0, -190);
			// Each hint button is a game button on the bar with a Count label 30 right and 20 up.
			UIButton Hint(string name, B type, float x)
			{
				GameObject go = GameButton(name, bar, type, null, x, 0);
				Label("Count", go, "0", 30, 20);
				return go.GetComponent<UIButton>();
			}
			mg.hintBar = Add<gameScript>(bar, g =>
			{
				g.all = Hint("HintAll", B.Hint_all, -240);
				g.word = Hint("HintWord", B.Hint_word, -80);
				g.letters = Hint("HintLetters", B.Hint_letters, 80);
				g.firstLetter = Hint("HintFirstLetter", B.Hint_first_letter, 240);
			});
			mg.panelGame = game;

			GameObject pause = Panel("PanelPause", root, false);
			Label("Title", pause, "res_pause", 0, 150, true);
			GameButton("Resume", pause, B.Resume, "res_resume", 0, 60);
			GameButton("Home", pause, B.Home, "res_home", 0, 0);
			GameButton("Shop", pause, B.Shop, "res_shop", 0, -60);
			GameButton("OtherGames", pause, B.OtherGames, "res_more_games", 0, -120);
			mg.panelPause = pause;

			GameObject goodJob = Panel("PanelGoodJob", root, false);
			Label("Title", goodJob, "res_good_job", 0, 180, true);
			goodJobScript gj = Add<goodJobScript>(goodJob);
			gj.money = coin;
			gj.labelMoney = Label("Coins", goodJob, "0", -200, 78);
			gj.words = Label("Words", goodJob, "", 0, 40);
			gj.time = Label("Time", goodJob, "", 0, 0);
			gj.sprite1 = Sprite("Sprite1", goodJob, "ELM_Clock", -100, 0);
			gj.sprite2 = Sprite("Sprite2", goodJob, "ELM_Words", -100, 40);
			GameObject gjShop = GameButton("Shop", goodJob, B.Shop, "res_shop", 200, -120);
			Add<shopButton>(gjShop, s =>
			{
				s.sprite = Sprite("Badge", gjShop, "ELM_Badge", 40, 20);
				s.label = Label("BadgeCount", gjShop, "", 40, 20);
			});
			GameButton("Next", goodJob, B.GoodJobNext, "res_next", 0, -120);
			GameButton("Home", goodJob, B.Home, "res_home", -200, -120);
			mg.goodJobPanel = goodJob;

			GameObject shop = Panel("PanelShop", root, false);
			Shop(shop, false);
			// Game shop panels come from Panel, not MenuPanel, so each gets a plain Back game
			// button instead of the anchored one.
			GameButton("Back", shop, B.Back, null, -350, 200);
			mg.panelShop = shop;
			GameObject buyCoins = Panel("PanelBuyCoins", root, false);
			BuyCoins(buyCoins);
			GameButton("Back", buyCoins, B.Back, null, -350, 200);
			mg.panelBuyCoins = buyCoins;

			// The dialog is built last and registered by its GameObject rather than its UIPanel.
			mg.dialPanel = Dial(root, false).gameObject;
		}
	}
}
