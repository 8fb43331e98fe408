/*
 * Shows the shared app-of-the-day texture on this RawImage while enabled. When AutoCallback is
 * set, it also wires the nearest Button or AdvancedButton so a click goes to the manager's
 * Clicked.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[RequireComponent(typeof(RawImage))]
public class AppOfTheDayTexture : MonoBehaviour {

	public bool AutoCallback = true;
	
	// Use this for initialization
	void Start () {
		if(AutoCallback) {
			Button b = GetComponent<Button>();
			// Falls back to the parent, so the image can sit as a child of the button it
			// decorates.
			if(b == null) {
				b = transform.parent.GetComponent<Button>();
			}
			if(b != null) {
				b.onClick.AddListener(AppOfTheDayU5.Instance.Clicked);
			}
			AdvancedButton ab = GetComponent<AdvancedButton>();
			if(ab == null) {
				ab = transform.parent.GetComponent<AdvancedButton>();
			}
			if(ab != null) {
				ab.onClick.AddListener(AppOfTheDayU5.Instance.Clicked);
			}
		}
	}

	void OnEnable()
	{
		AppOfTheDayU5.Instance.addOnLoaded(this.SetTexture);
	}
	
	void OnDisable()
	{
		AppOfTheDayU5.Instance.onloaded -= SetTexture;
	}

	public void SetTexture(Texture t)
	{
		GetComponent<RawImage>().enabled = true;
		GetComponent<RawImage>().texture = t;
	}
	
}
