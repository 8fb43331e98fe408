/*
 * Enumerations shared across the game: button identifiers, UI screens, hint kinds, languages, game
 * modes, difficulties and shop buttons. None is marked Flags, so each value is one choice.
 */
using UnityEngine;

namespace GlobalEnums
{
	public enum enumGameButtonType
	{
		None = 0,
		
		Play,
		Challenge,
		TimeAttack,
		GoodJobNext,
		
		Pause,
		Resume,
		Home,
		OtherGames,
		
		UseHintYes,
		UseHintNo,
		
		Shop,
		
		BuyCoins,
		
		Hint_all,
		Hint_word,
		Hint_letters,
		Hint_first_letter,
		
		ChallengeEasy,
		ChallengeMedium,
		ChallengeHard,

		
		TimeAttackEasy,
		TimeAttackMedium,
		TimeAttackHard,
		
		Pack1,
		Pack2,
		Pack3,
		
		Back,
		Language,
		
		Facebook,
		GameCenter,
		Share,
		
		MoreGames,
		
		BtnTicketYes,
		BtnTicketNo,

        QuitYes,
        QuitNo,

		/// <summary>
		/// The explicit 36 equals what implicit numbering gives after QuitNo (35); adding a member
		/// above this line without changing 36 would give two names the same value.
		/// </summary>
		GameServices = 36,
		GSConnect,
		GSAchievements,
		GSLeaderboard
	}
	
	public enum enumGameUIRoot
	{
		None = 0,
		
		Game,
		Pause,
		GoodJob,
		Main,
		Menu,
		Challenge,
		ChallengeEasy,
		ChallengeMedium,
		ChallengeHard,
		TimeAttack,
		Shop,
		BuyCoins,
		Level,
		Hint,
		Language,
		Dial,
		Ticket,

        Quit
	}

	public enum enumHint
	{
		None,
		
		All,
		Word,
		Letters,
		FirstLetter
	}
	
	public enum enumLanguage
	{
		da,
		de,
		el,
		en,
		es,
		fi,
		fr,
		it,
		nl,
		pt,
		ru,
		
		/// <summary>
		/// None comes last, so it equals 11 and default(enumLanguage) is da, not None.
		/// </summary>
		None
	}

	public enum enumGame
	{
		Challenge,
		TimeAttack
	}

	/// <summary>
	/// saveAllData and onCloudFinish loop over every value.
	/// </summary>
	public enum enumDifficulty
	{
		Easy,
		Medium,
		Hard
	}

	public enum enumButtonShop
	{
		All,
		Word,
		Letters,
		FirstLetter,
		All_Hint,
		Random_Hint
	}
}
