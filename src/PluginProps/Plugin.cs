/*
 * Integer codes for an advertising and in-app purchase plugin: ad sizes, ad positions, purchase
 * results and calendar units. AdPos holds single-bit position flags, and AdUserPos names screen
 * positions as OR-combinations of them, for example TOPLEFT = LEFT | TOP = 1 | 2 = 3.
 */
using UnityEngine;

namespace PluginProps{
	public enum AdUserType{
		BANNER 						= 0x00000001,
		SQUARE 						= 0x00000002,
	}
	
	public enum AdUserPos{
		TOPLEFT                        = AdPos.LEFT | AdPos.TOP											,
		TOP                            = AdPos.CENTER_HORIZONTAL | AdPos.TOP								,
		TOPRIGHT                       = AdPos.RIGHT | AdPos.TOP											,
		LEFT                           = AdPos.CENTER_VERTICAL | AdPos.LEFT									,
		/// <summary>
		/// Combines the two centering bits, 0x10 | 0x20 = 0x30, rather than using AdPos.CENTER
		/// (0x40).
		/// </summary>
		CENTER                         = AdPos.CENTER_VERTICAL | AdPos.CENTER_HORIZONTAL
	    ,RIGHT                          = AdPos.CENTER_VERTICAL | AdPos.RIGHT								,
	   
	    BOTTOMLEFT              	   = AdPos.BOTTOM  | AdPos.LEFT,
		BOTTOM                         = AdPos.BOTTOM | AdPos.CENTER_HORIZONTAL	,	
		BOTTOMRIGHT              	   = AdPos.BOTTOM  | AdPos.RIGHT,
		
	}
	
	public enum InAppType{
		/// <summary>
		/// Sequential status codes 0 to 7, not bit flags.
		/// </summary>
		InAppNoPayment					= 0x00000000,
		InAppNoWantToBuy 				= 0x00000001,
		InAppWantToBuy 					= 0x00000002,
		InAppFailed					    = 0x00000003,
		InAppRestored					= 0x00000004,
		InAppRestoredFailed				= 0x00000005,
		InAppBuyed						= 0x00000006,
		InAppRefound                    = 0x00000007
	}
	
	public enum CalendarUnit
	{
		/// <summary>
		/// Powers of two from Year = 4 to Week = 256, so units can be ORed together.
		/// </summary>
		Year    = (1 << 2),
		Month   = (1 << 3),
		Day     = (1 << 4),
		Hour    = (1 << 5),
		Minute  = (1 << 6),
		Second  = (1 << 7),
		Week    = (1 << 8),
	}
	
	public enum AdType{
		BANNER = 0x00000001,
		SQUARE = 0x00000002,
		LEADERBOARD = 0x00000003,
		LARGEBANNER = 0x00000004,
		SMARTBANNER = 0x00000005
	}
	
	public enum AdPos{
		LEFT              = 0x00000001,
		TOP               = 0x00000002,
		RIGHT             = 0x00000004,
		BOTTOM			  = 0x00000008,
		CENTER_VERTICAL   = 0x00000010,
		CENTER_HORIZONTAL = 0x00000020,
		CENTER			  = 0x00000040,
	}
}
