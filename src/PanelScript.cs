/*
 * Holds a panel's back button, coin widgets and up to five other objects, and switches the
 * UIAnchor on all of them together. Slots left unset are skipped. activeAnchor turns the anchors
 * back on and clears ManagerHome's panelMoving flag.
 */
using UnityEngine;

public class PanelScript : MonoBehaviour {
	public UIButton back;
	public UISprite SpriteCoins;
	public UILabel LabelCoins;

	public GameObject other1;
	public GameObject other2;
	public GameObject other3;
	public GameObject other4;
	public GameObject other5;
	
	// Use this for initialization
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void disabled(){
		gameObject.SetActiveRecursively(false);
	}
	public void activateAnchor(bool active){
		if(back!=null) {
			// Each assigned object needs a UIAnchor component; without one, GetComponent returns
			// null and setting enabled throws.
			back.GetComponent<UIAnchor>().enabled=active;
		}
		if(SpriteCoins!=null ){
			SpriteCoins.GetComponent<UIAnchor>().enabled=active;
		}
		if(LabelCoins!=null ){
			LabelCoins.GetComponent<UIAnchor>().enabled=active;
		}
		if(other1!=null ){
			other1.GetComponent<UIAnchor>().enabled=active;
		}
		if(other2!=null ){
			other2.GetComponent<UIAnchor>().enabled=active;
		}
		if(other3!=null ){
			other3.GetComponent<UIAnchor>().enabled=active;
		}
		if(other4!=null ){
			other4.GetComponent<UIAnchor>().enabled=active;
		}
		if(other5!=null ){
			other5.GetComponent<UIAnchor>().enabled=active;
		}
	}
	
	public void activeAnchor() {
		activateAnchor(true);
		ManagerHome.Instance.panelMoving=false;
	}
}
