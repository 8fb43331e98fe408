/*
 * Refreshes all three challenge buttons, in order, with one call.
 */
using UnityEngine;

public class panelChallengeScript : MonoBehaviour {

	public buttonChallenge btn1;
	public buttonChallenge btn2;
	public buttonChallenge btn3;

	public void Refresh(){
		btn1.Refresh ();
		btn2.Refresh ();
		btn3.Refresh ();
	}
}
