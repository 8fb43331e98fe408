/*
 * Back button that hides the panel it sits in, picked by that parent's name, and in the Game scene
 * also clears the pending hint.
 */
using UnityEngine;

public class ButtonBack : MonoBehaviour 
{
	private GameObject parent = null;

	void Start()
	{
        // Start must run before any click, since OnClick reads this cached parent.
        this.parent = this.gameObject.transform.parent.gameObject;
	}
	
	void Update()
	{
	}

	void OnClick()
	{
        if (parent.name == "PanelLangue")
        {
            this.parent.GetComponent<LanguageScript>().show(false);
        }
        else if (parent.name == "PanelDial")
        {
            this.parent.GetComponent<dialScript>().show(false);

            if(Application.loadedLevelName == "Game")
            {
                ManagerGame.Instance.hint = GlobalEnums.enumHint.None;
            }
        }
	}
}
