using UnityEngine;

/// <summary>
/// One promoted game of the intro screen's list: its icon and name; a click reports it and opens its page.
/// </summary>
public class IntroScreenButton : MonoBehaviour
{
	public UITexture icon;
	public UILabel label;

	public string pname;
	public MagmaIntroScreen.preHome.preHomeItem itemFromApi;

	public void cleanImageAndLabelInList ()
	{
		icon.mainTexture = null;
		label.text = string.Empty;
	}

	public void setImageAndLabel (Texture texture, string appName)
	{
		icon.mainTexture = texture;
		label.text = appName;
	}

	void OnClick ()
	{
		MagmaIntroScreen.Instance.preHomeClick (itemFromApi);
		Application.OpenURL (itemFromApi.url);
	}
}
