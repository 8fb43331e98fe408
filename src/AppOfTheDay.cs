/*
 * Shows the shared app-of-the-day texture on a UI texture while enabled, getting any
 * already-loaded texture at once and later ones as they load.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class AppOfTheDay : MonoBehaviour {
	public UITexture spriteButton;
	void OnEnable()
	{
		AppOfTheDayU5.Instance.addOnLoaded(this.SetTexture);
	}
	
	void OnDisable()
	{
		AppOfTheDayU5.Instance.onloaded -= SetTexture;			
	}

	public static AppOfTheDayU5 Instance {
		get {
			return AppOfTheDayU5.Instance;
		}
	}

	public void SetTexture(Texture t)
	{
		spriteButton.enabled = true;
		spriteButton.mainTexture=t;
		spriteButton.color=Color.white;
	}
	
}
