/*
 * Checks which texts, textures and layout the Intro and Home screens pick from the LANG
 * environment variable and from the screen size. Each data row gives a locale and the title
 * texture, partner logo, magazine name and labels it must show. nl_NL has no partner, so its logo
 * texture is disabled.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LanguageTests : GameTest
	{
		[Theory]
		[InlineData("en_US.UTF-8", "title_en", "partner_en", "Magazine One", "In partnership with", "More Games from", "Play")]
		[InlineData("fr_CA.UTF-8", "title_fr", "partner_frca", "Magazine Two", "En partenariat avec", "Plus de jeux de", "Jouer")]
		[InlineData("fr_FR.UTF-8", "title_fr", "partner_frfr", "Magazine Three", "En partenariat avec", "Plus de jeux de", "Jouer")]
		[InlineData("nl_NL.UTF-8", "title_nl", null, null, "In samenwerking met", "More Games from", "Spelen")]
		public void TheScreensFollowTheSystemLanguage(string lang, string title, string partner, string magazine, string partnership, string moreGames, string playWord)
		{
			// LANG is set before Start so that the scene reads it; Escape then leaves Intro for
			// Home.
			Environment.SetEnvironmentVariable("LANG", lang);
			Start("Intro");
			Assert.Equal(moreGames, Text("IntroRoot/Top/LabelFrom"));
			Assert.Equal(partnership, Text("IntroRoot/Top/LabelPartnership"));
			driver.Key("Escape");

			Assert.Equal(title, Get<UITexture>("UI/PanelMain/Title").mainTexture.name);
			Assert.Equal(partnership, Text("UI/PanelMain/LabelPartnership"));
			GameObject logo = driver.Find("UI/PanelMain").transform.Find("PartnerLogo").gameObject;
			Assert.Equal(partner != null, logo.GetComponent<UITexture>().enabled);
			if (partner != null)
			{
				UITexture texture = logo.GetComponent<UITexture>();
				Assert.Equal(partner, texture.mainTexture.name);
				// The partner logo's y scale is its texture height over 200, times 1.2 except for
				// partner_frfr: a 100-pixel texture would give 0.6.
				float coef = partner == "partner_frfr" ? 1f : 1.2f;
				Assert.Equal(texture.mainTexture.height / 200f * coef, logo.transform.localScale.y, 4);
				Assert.Contains("[Plugin] showWeb " + magazine, Printed(() => driver.Click("UI/PanelMain/PartnerLogo")));
			}
			Assert.Equal(playWord, Text("UI/PanelMain/Play/Label"));
			Assert.DoesNotContain("res_", driver.Screen());
		}

		// The same in every language: the camera's ratio on a wide screen, the platform's buttons, the title's fit.
		[Fact]
		public void TheHomeScreenFitsAWideScreen()
		{
			Screen.width = 1280;
			Screen.height = 720;
			Start("Home");
			// A 1280 by 720 screen still gives the camera an 800 by 480 aspect, about 1.667 rather
			// than 1.778.
			Assert.Equal(800f / 480f, Get<Camera>("Camera").aspect);
			Assert.Equal(new Vector3(800, 480, 1), driver.Find("UI/PanelBackground/Background").transform.localScale);
			Assert.Null(driver.Find("UI/PanelMain").transform.Find("GameCenter"));
			Assert.NotNull(driver.Find("UI/PanelMain/PlayGames"));
			UILabel play = Get<UILabel>("UI/PanelMain/Play/Label");
			// The play label is scaled by 3 over its length, so a four-letter label gets 0.75.
			Assert.Equal(3f / play.text.Length, play.transform.localScale.x, 4);
		}
	}
}
