/*
 * On a click, opens an in-app web page chosen by the device language, then records the click
 * through the plugin's tracking call.
 */
using UnityEngine;

public class DalrevanButton : MonoBehaviour 
{
	void Start()
	{
	}

	void Update()
	{
	}

    void OnClick()
    {
        // Only English and French open a page; any other system language goes straight to
        // tracking.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                {
                    PluginScript.Instance.showWeb("Magazine One", "https://www.magazine-one.example/");

                    break;
                }

            case SystemLanguage.French:
                {

                        string country = PluginScript.Instance.getCountryCode();
                        // Upper-casing lets a lowercase code still match "CA"; French devices
                        // elsewhere get the third page.
                        country = country.ToUpper();

                        if (country == "CA")
                        {
                            PluginScript.Instance.showWeb("Magazine Two", "https://www.magazine-two.example/");
                        }
                        else
                        {
                            PluginScript.Instance.showWeb("Magazine Three", "https://www.magazine-three.example/");
                        }

                        break;
                }
        }

        PluginScript.Instance.track("Menu/ClickDalrevanLogo");
    }
}
