/*
 * Checks the content tools and helpers. Every language and difficulty must load three packs of
 * well-formed levels, and each translation file must cover every English key with matching
 * placeholders. The word checker and level normalizer run on a copy of the level files. The dialog
 * demo, the cloud byte format and HSL colour conversion are also checked. The UI tests reuse
 * GameTest's driver and Printed, while the tool test points the process's current directory and
 * Engine.RootDir at a project copy under data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ToolTests : GameTest
	{
		[Fact]
		public void EveryLanguageAndDifficultyOpensItsPacksAndLevels()
		{
			Returning();
			foreach (GlobalEnums.enumLanguage lng in Enum.GetValues(typeof(GlobalEnums.enumLanguage)))
				foreach (string difficulty in new[] { "Easy", "Medium", "Hard" })
					PlayerPrefs.SetInt("max_pack|" + lng + "|" + difficulty, 3);
			Start("Home");
			driver.Click("UI/PanelMain/Play");
			driver.Click("UI/PanelMenu/Challenge");
			// Languages are iterated by index up to None, which is left out.
			for (int l = 0; l < (int)GlobalEnums.enumLanguage.None; l++)
			{
				driver.Click("UI/PanelBackground/Language");
				driver.Click("UI/PanelLangue/" + (GlobalEnums.enumLanguage)l);
				foreach (string difficulty in new[] { "Easy", "Medium", "Hard" })
				{
					driver.Click("UI/PanelChallenge/" + difficulty);
					for (int pack = 1; pack <= 3; pack++)
					{
						driver.Click("UI/PanelChallenge" + difficulty + "/Pack" + pack);
						Assert.Equal(BaseTextManager.GetText("res_" + difficulty.ToLower()) + " " + pack, Text("UI/PanelLevel/Pack"));
						Pack p = ManagerPref.Instance.currentPack;
						Assert.Equal((GlobalEnums.enumLanguage)l, p.language);
						// Each pack holds Host.Scenes.LevelsByPack levels, numbered from 0, and
						// every word is 2 to 10 letters long.
						Assert.Equal(Host.Scenes.LevelsByPack, p.levels.Count);
						for (int i = 0; i < p.levels.Count; i++)
						{
							Assert.Equal(i, p.levels[i].levelNum);
							Assert.All(p.levels[i].words, w => Assert.InRange(w.Length, 2, 10));
						}
						driver.Click("UI/PanelLevel/Back");
					}
					driver.Click("UI/PanelChallenge" + difficulty + "/Back");
				}
			}
			driver.Click("UI/PanelChallenge/Hard");
			driver.Click("UI/PanelChallengeHard/Pack3");
			driver.Click("UI/PanelLevel/Grid/0");
			// Opening level 0 of Hard pack 3 lays word 2 out as the letters of row 2.
			Assert.Equal(string.Concat(ManagerPref.Instance.currentPack.levels[0].words[2]), string.Concat(Row(2).listLetters));
			Assert.Empty(errors);

			// Each system language's texts: every English key, with its placeholders.
			string[] en = File.ReadAllLines("Assets/Resources/Languages/string-en.txt");
			foreach (string code in "cs da de el es fi fr hr hu id it iw ja ko lt nl pl ptbr ro ru sk sv tr zhcn".Split(' '))
			{
				Assert.True(BaseTextManager.LoadLanguage("string-" + code), code);
				// The English file comes in groups of three lines: a line with the key between the
				// first pair of quotes, then its text. A translation must differ from its key and
				// contain as many '%' signs as the English text, since splitting on '%' gives one
				// more piece than there are signs.
				for (int i = 0; i < en.Length; i += 3)
				{
					string key = en[i].Split('"')[1], text = BaseTextManager.GetText(key);
					Assert.NotEqual(key, text);
					Assert.Equal(en[i + 1].Split('%').Length, text.Split('%').Length);
				}
			}
		}

		[Fact]
		public void VerifWordsFindsNoBadLineAndCreateNewLevelNormalizesTheFiles()
		{
			// The tools work from the project's root, as the engine's editor does: a copy of it here.
			string root = Path.Combine(data, "project");
			Directory.CreateDirectory(Path.Combine(root, "Assets", "Resources", "NewLevels"));
			Directory.CreateDirectory(Path.Combine(root, "Assets", "Resources", "levels"));
			foreach (string f in Directory.GetFiles(Path.Combine(Root, "Assets", "Resources", "levels")))
				File.Copy(f, Path.Combine(root, "Assets", "Resources", "levels", Path.GetFileName(f)));
			// An eleven-letter word is appended so the checker has at least one line to report.
			File.AppendAllText(Path.Combine(root, "Assets", "Resources", "levels", "en_easy_01.txt"), "@t|o|o|l|o|n|g|w|o|r|d\n");
			// Both the current directory and Engine.RootDir point at the copy, so the tools read
			// and write there rather than in the project.
			Directory.SetCurrentDirectory(root);
			Engine.RootDir = root;

			string printed = Printed(VerifWords.verif);
			List<string> lines = new List<string>(printed.Split('\n', StringSplitOptions.RemoveEmptyEntries));
			Assert.Equal("debut verif word", lines[0]);
			Assert.Equal("fin verif word", lines[lines.Count - 1]);
			// The report has 103 lines, with the opening and closing lines first and last.
			Assert.Equal(99 + 2 + 2, lines.Count);
			Assert.Contains("t|o|o|l|o|n|g|w|o|r|d", lines);

			VerifWords.createNewLevel();
			string[] written = Directory.GetFiles(Path.Combine(root, "Assets", "Resources", "NewLevels"));
			// 99 files come out in NewLevels. Greek is written decomposed (FormD) while French
			// stays composed (FormC).
			Assert.Equal(99, written.Length);
			string greek = File.ReadAllText(Path.Combine(root, "Assets", "Resources", "NewLevels", "el_easy_01.txt"));
			Assert.True(greek.IsNormalized(NormalizationForm.FormD));
			Assert.False(greek.IsNormalized(NormalizationForm.FormC));
			Assert.True(File.ReadAllText(Path.Combine(root, "Assets", "Resources", "NewLevels", "fr_easy_01.txt")).IsNormalized(NormalizationForm.FormC));
		}

		[Fact]
		public void TheDialogBoxDemoOpensItsBoxAndItsButtonsCloseItAsTheScriptSays()
		{
			string printed = Printed(() => Start("DialogDemo"));
			Assert.Contains("Titre de la Box", printed);
			Assert.Contains("[Yes] [No]", printed);
			DialogBox box = Get<DialogBox>("DemoRoot/DialogBox");
			Assert.Contains("[Don't remind me !] first ask: True", printed);
			driver.Click("DemoRoot/DialogBox/DIALOGUE_VALID");
			driver.Click("DemoRoot/DialogBox/DIALOGUE_NEWS");
			// Valid and News leave the box open; only No closes it.
			Assert.True(box.gameObject.activeSelf);
			driver.Click("DemoRoot/DialogBox/DIALOGUE_NO");
			Assert.False(box.gameObject.activeSelf);
		}

		/// <summary>
		/// Hands fixed bytes to CloudUtils: length reports their count and fill copies them into
		/// datas at index.
		/// </summary>
		class Filler : CloudUtils.DataFiller
		{
			public byte[] bytes;
			public int length() { return bytes.Length; }
			public void fill(byte[] datas, int index) { bytes.CopyTo(datas, index); }
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void CloudDataRoundTrips(bool zip)
		{
			PlayerPreferenceTransaction ppt = new PlayerPreferenceTransaction { val = 42, spent = 1L << 40 };
			byte[] transaction = new byte[CloudUtils.TransactionLength];
			// FillPpt must report 12 for the transaction written at offset 0.
			Assert.Equal(12, CloudUtils.FillPpt(ppt, transaction, 0));
			Dictionary<string, Filler> datas = new Dictionary<string, Filler>
			{
				{ "coins", new Filler { bytes = transaction } },
				{ "name", new Filler { bytes = Encoding.UTF8.GetBytes("joueur") } },
			};
			byte[] blob = CloudUtils.GetData(zip, false, datas);
			// With zip the blob starts with the gzip magic bytes 1f 8b; without it, it does not.
			Assert.Equal(zip, blob[0] == 0x1f && blob[1] == 0x8b);
			// SetData hands back the unpacked bytes with each key's offset and length, so both
			// entries are read back in place.
			CloudUtils.SetData(zip, blob, false, (bytes, offsets, lengths) =>
			{
				Assert.Equal(42, CloudUtils.GetTransactionVal(bytes, offsets["coins"]));
				Assert.Equal(1L << 40, CloudUtils.GetTransactionSpent(bytes, offsets["coins"]));
				Assert.Equal("joueur", Encoding.UTF8.GetString(bytes, offsets["name"], lengths["name"]));
			});
		}

		[Fact]
		public void ColorsGoToHslAndBack()
		{
			ColorHsl red = new ColorHsl(new Color(1f, 0f, 0f));
			Assert.Equal("HSL(0.000, 1.000, 0.500, 1.000)", red.ToString());
			ColorHsl teal = new ColorHsl(new Color(0.2f, 0.6f, 0.5f, 0.5f));
			// For teal (0.2, 0.6, 0.5), the max 0.6 is green, the min is 0.2 and the delta 0.4, so
			// hue = 60 × ((0.5 − 0.2) / 0.4 + 2) = 165.
			Assert.Equal(165, teal.h);
			Color back = teal.getRGBColor();
			// Converting back holds each channel to two decimals, and alpha passes through
			// unchanged.
			Assert.Equal(0.2f, back.r, 2);
			Assert.Equal(0.6f, back.g, 2);
			Assert.Equal(0.5f, back.b, 2);
			Assert.Equal(0.5f, back.a);
			Color magenta = new ColorHsl(300, 1f, 0.5f).getRGBColor();
			Assert.Equal(new Color(1f, 0f, 1f), magenta);
			// A hue of 360 wraps round to red, just like 0.
			Assert.Equal(new Color(1f, 0f, 0f), new ColorHsl(360, 1f, 0.5f).getRGBColor());
		}
	}
}
