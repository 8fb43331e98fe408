using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HomeTests : GameTest
	{
		[Fact]
		public void ChallengeShowsThePercentagesOfSavedProgress()
		{
			Returning();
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
			Assert.Equal("Easy 3", Text("UI/PanelChallengeEasy/Pack3/Label"));
			Assert.Empty(errors);
		}
	}
}
