/*
 * Routes a click to a game action chosen by the button's configured type. Menu types only switch
 * ManagerGame panels, load the Home scene or open other games. Hint types first check
 * ManagerGame.Instance.hint and the remaining stock in GlobalVars, record the requested hint, then
 * either open the tutorial dialog or apply the hint at once. UseHintYes and UseHintNo are that
 * dialog's answers: Yes completes the hint recorded when the dialog opened, No cancels it, and
 * both can switch the tutorial off for good. Word and first-letter hints are not applied here;
 * they arm or disarm the hint button for a later letter choice.
 */
using UnityEngine;

public class GameButtons : MonoBehaviour {
	
	/// <summary>
	/// Set per instance; it is the only input OnClick reads to pick a branch.
	/// </summary>
	public GlobalEnums.enumGameButtonType buttonType;
	
	void OnClick () {
		switch (buttonType)
		{
            // Same steps as Play: show the game view, then start a round for the current mode; in
            // any other mode only the view is shown.
            case GlobalEnums.enumGameButtonType.GoodJobNext:

                ManagerGame.Instance.showGame();
                if (ManagerGame.Instance.gameMode == GlobalEnums.enumGame.Challenge)
                {
                    ManagerGame.Instance.startGameChallenge();
                }
                else if (ManagerGame.Instance.gameMode == GlobalEnums.enumGame.TimeAttack)
                {
                    ManagerGame.Instance.startGameTimeAttack();
                }
                break;
		    // ----------------- Boutons du menu ----------------//
            case GlobalEnums.enumGameButtonType.Play:

                ManagerGame.Instance.showGame();
                if (ManagerGame.Instance.gameMode == GlobalEnums.enumGame.Challenge)
                {
                    ManagerGame.Instance.startGameChallenge();
                }
                else if (ManagerGame.Instance.gameMode == GlobalEnums.enumGame.TimeAttack)
                {
                    ManagerGame.Instance.startGameTimeAttack();
                }
			    break;
            case GlobalEnums.enumGameButtonType.Pause:

                ManagerGame.Instance.showPause();
			    break;
            case GlobalEnums.enumGameButtonType.Resume:

                ManagerGame.Instance.showGame();
			    break;

            case GlobalEnums.enumGameButtonType.Shop:

                ManagerGame.Instance.showShop();
			    break;

            case GlobalEnums.enumGameButtonType.BuyCoins:
                ManagerGame.Instance.showBuyCoins();
			    break;

            case GlobalEnums.enumGameButtonType.Back:
                ManagerGame.Instance.backClick();
                break;
            // HidePub runs before the scene load, since LoadLevel replaces the scene this object
            // lives in.
            case GlobalEnums.enumGameButtonType.Home:
                ManagerPref.HidePub();
                Application.LoadLevel("Home");
                break;
            case GlobalEnums.enumGameButtonType.OtherGames:
                PluginScript.Instance.showOtherGames();
                break;
		    // ------------------- Hint --------------------//
            case GlobalEnums.enumGameButtonType.UseHintYes:

                // Reads the hint stored by the Hint_ case that opened the dialog; when it is None
                // no case matches and only the dialog-closing steps below run.
                switch (ManagerGame.Instance.hint)
                {
                    case GlobalEnums.enumHint.All:
                        // All stays set while hint_all applies it.
                        ManagerGame.Instance.hint = GlobalEnums.enumHint.All;
                        ManagerGame.Instance.hint_all();
                        break;
                    case GlobalEnums.enumHint.Word:
                        // With stock left this toggles: if the hint button is off it arms it with
                        // Word; if already on it disarms it and clears the hint. With zero stock
                        // the hint keeps its value and the button is untouched.
                        if (GlobalVars.Instance.hint_word > 0)
                        {
                            if (!ManagerGame.Instance.HintButton)
                            {
                                ManagerGame.Instance.hint = GlobalEnums.enumHint.Word;
                                ManagerGame.Instance.activeHintButton(true);
                            }
                            else
                            {
                                ManagerGame.Instance.hint = GlobalEnums.enumHint.None;
                                ManagerGame.Instance.activeHintButton(false);
                            }
                        }
                        break;
                    case GlobalEnums.enumHint.Letters:
                        // Cleared before hint_letters, so Letters never stays pending once
                        // applied; ButtonScript.OnPress ignores presses while any hint is set.
                        ManagerGame.Instance.hint = GlobalEnums.enumHint.None;
                        ManagerGame.Instance.hint_letters();
                        break;
                    case GlobalEnums.enumHint.FirstLetter:
                        if (GlobalVars.Instance.hint_first_letter > 0)
                        {
                            if (!ManagerGame.Instance.HintButton)
                            {
                                ManagerGame.Instance.hint = GlobalEnums.enumHint.FirstLetter;
                                ManagerGame.Instance.activeHintButton(true);
                            }
                            else
                            {
                                ManagerGame.Instance.hint = GlobalEnums.enumHint.None;
                                ManagerGame.Instance.activeHintButton(false);
                            }
                        }
                        break;
                }

                // Runs for every hint type; a ticked checkbox sets tuto to false and saves it, so
                // later hint clicks skip the dialog and act directly.
                ManagerGame.Instance.dialPanel.GetComponent<dialScript>().show(false);
                if (ManagerGame.Instance.dialPanel.GetComponent<dialScript>().checkbox.isChecked)
                {
                    GlobalVars.Instance.tuto = false;
                    ManagerPref.Instance.saveSettings();
                }
			    break;
		    case GlobalEnums.enumGameButtonType.UseHintNo:
                // Declining clears the pending hint and turns the hint button off before closing
                // the dialog.
                ManagerGame.Instance.hint = GlobalEnums.enumHint.None;
                ManagerGame.Instance.dialPanel.GetComponent<dialScript>().show(false);
                ManagerGame.Instance.activeHintButton(false);
                if (ManagerGame.Instance.dialPanel.GetComponent<dialScript>().checkbox.isChecked)
                {
                    GlobalVars.Instance.tuto = false;
                    ManagerPref.Instance.saveSettings();
                }
			    break;
					
		    case GlobalEnums.enumGameButtonType.Hint_all:
                // Blocked while any hint is pending or when the stock is zero or below, e.g.
                // hint_all = 0 returns with no change.
                if(ManagerGame.Instance.hint != GlobalEnums.enumHint.None)
                {
                    return;
                }
                if(GlobalVars.Instance.hint_all <= 0)
                {
                    return;
                }

			    // Recorded before the dialog opens so UseHintYes knows which hint to apply.
			    ManagerGame.Instance.hint = GlobalEnums.enumHint.All;
                
                // On rajoute le tuto
                if(GlobalVars.Instance.tuto)
                {
                    ManagerGame.Instance.dialPanel.GetComponent<dialScript>().tuto("res_tuto_hint");
                    ManagerGame.Instance.dialPanel.GetComponent<dialScript>().show(true);
                }
                else
                {
                    ManagerGame.Instance.hint_all();
                }
			    break;
		    case GlobalEnums.enumGameButtonType.Hint_word:
                // Only a pending All blocks this, so a second click while Word is armed reaches
                // the toggle below and disarms it.
                if(ManagerGame.Instance.hint == GlobalEnums.enumHint.All)
                {
                    return;
                }
                if (GlobalVars.Instance.hint_word <= 0)
                {
                    return;
                }
			    ManagerGame.Instance.hint = GlobalEnums.enumHint.Word;

                // On rajoute le tuto
                if (GlobalVars.Instance.tuto)
                {
                    ManagerGame.Instance.dialPanel.GetComponent<dialScript>().tuto("res_tuto_word");
                    ManagerGame.Instance.dialPanel.GetComponent<dialScript>().show(true);
                }
                else if (GlobalVars.Instance.hint_word > 0)
                {
                    if (!ManagerGame.Instance.HintButton)
                    {
                        ManagerGame.Instance.hint = GlobalEnums.enumHint.Word;
                        ManagerGame.Instance.activeHintButton(true);
                    }
                    else
                    {
                        ManagerGame.Instance.hint = GlobalEnums.enumHint.None;
                        ManagerGame.Instance.activeHintButton(false);
                    }
                }

                break;
		    case GlobalEnums.enumGameButtonType.Hint_letters:
                // Any pending hint blocks this; the hint is only recorded as Letters when the
                // dialog opens, while the direct path leaves it None.
                if (ManagerGame.Instance.hint != GlobalEnums.enumHint.None)
                {
                    return;
                }
                if (GlobalVars.Instance.hint_letters<= 0)
                {
                    return;
                }

                // On rajoute le tuto
                if (GlobalVars.Instance.tuto)
                {
                    ManagerGame.Instance.hint = GlobalEnums.enumHint.Letters;
                    ManagerGame.Instance.dialPanel.GetComponent<dialScript>().tuto("res_tuto_letters");
                    ManagerGame.Instance.dialPanel.GetComponent<dialScript>().show(true);
                }
                else
                {
                    ManagerGame.Instance.hint_letters();
                }

                break;
		    case GlobalEnums.enumGameButtonType.Hint_first_letter:
                // All and Word block this, but a pending FirstLetter does not, so clicking again
                // toggles the armed button off.
                if (ManagerGame.Instance.hint == GlobalEnums.enumHint.All || ManagerGame.Instance.hint == GlobalEnums.enumHint.Word)
                {
                    return;
                }
                if (GlobalVars.Instance.hint_first_letter <= 0)
                {
                    return;
                }

			    ManagerGame.Instance.hint = GlobalEnums.enumHint.FirstLetter;

                // On rajoute le tuto
                if (GlobalVars.Instance.tuto)
                {
                    ManagerGame.Instance.dialPanel.GetComponent<dialScript>().tuto("res_tuto_first");
                    ManagerGame.Instance.dialPanel.GetComponent<dialScript>().show(true);
                }
                else if (GlobalVars.Instance.hint_first_letter > 0)
                {
                    if (!ManagerGame.Instance.HintButton)
                    {
                        ManagerGame.Instance.hint = GlobalEnums.enumHint.FirstLetter;
                        ManagerGame.Instance.activeHintButton(true);
                    }
                    else
                    {
                        ManagerGame.Instance.hint = GlobalEnums.enumHint.None;
                        ManagerGame.Instance.activeHintButton(false);
                    }
                }

                break;
		}
	}
}
