/*
 * Toggles the global sound flag on each click, saves the settings and swaps the volume sprite to
 * match; Start runs the same refresh so the icon shows the saved state.
 */
using UnityEngine;

public class ButtonSoundScript : MonoBehaviour {
	
	public UISprite background;

	// Use this for initialization
	void Start () {
        Refresh();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick () {
        GlobalVars.Instance.soundActivate = !GlobalVars.Instance.soundActivate;
        ManagerPref.Instance.saveSettings();
        Refresh();
	}
	
	private void Refresh()
	{
		if(GlobalVars.Instance.soundActivate)
		{
			background.spriteName = "BTN_Volume";
		}
		else
		{
			background.spriteName = "BTN_Volume_OFF";
		}
	}
}
