/*
 * Slides the language panel in and out with a TweenPosition, toggling on the isShow flag at each
 * call to show. When it slides in, it remembers the current panel and marks Language as current.
 * When it slides out, it puts back the remembered panel and clears panelMoving.
 */
using UnityEngine;

public class LanguageScript : MonoBehaviour {
	private TweenPosition tp;
	public bool isShow = false;
	/// <summary>
	/// Holds the panel that was current before the language panel opened, so hiding can restore it.
	/// </summary>
	private GlobalEnums.enumGameUIRoot lastPanel;
	public UIButton button;
	// Use this for initialization
	void Start () {
		// The button starts hidden and is shown only while the panel is out.
		button.gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick () {
	}
	
	public void show (bool active) {
		tp = this.gameObject.GetComponent<TweenPosition>();
		if (!isShow) {
			// Begin readies the tween. from, to and duration are then overwritten, so the slide
			// actually lasts 0.5 seconds.
			TweenPosition.Begin(this.gameObject, 1f, this.gameObject.transform.localPosition);
			tp.from = transform.localPosition;
			tp.to = new Vector3(0, 50, -10);
			tp.duration = .5f;
			tp.enabled = true;
			isShow = true;
			button.gameObject.SetActiveRecursively(true);
			lastPanel = ManagerHome.Instance.currentPanel;
			ManagerHome.Instance.currentPanel = GlobalEnums.enumGameUIRoot.Language;
		} else {
			TweenPosition.Begin(this.gameObject, 1f, this.gameObject.transform.localPosition);
			tp.from = transform.localPosition;
			tp.to = new Vector3(0, 430, -10);
			tp.duration = .5f;
			tp.enabled = true;
			isShow = false;
			button.gameObject.SetActiveRecursively(false);
			ManagerHome.Instance.currentPanel = lastPanel;
			// Clearing this lets HomeButtons accept clicks again.
			ManagerHome.Instance.panelMoving = false;
		}
		
		
	}
}
