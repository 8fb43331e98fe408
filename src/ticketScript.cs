/*
 * Toggles a coupon entry panel, sliding it in to y 130 or out to y -350 over half a second.
 * ManagerHome.panelMoving is set when a slide starts and cleared by the tween's finish callback,
 * so calls made during a slide do nothing. After sliding out, the object is deactivated and the
 * current panel becomes Menu.
 */
using UnityEngine;

public class ticketScript : MonoBehaviour {

	TweenPosition tp;
	public bool isShow;
	string ID;

	public UILabel IDenter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show(){
		
		tp = this.gameObject.GetComponent<TweenPosition>();		

		if(ManagerHome.Instance.panelMoving) return;

		ManagerHome.Instance.panelMoving = true;
		
		if(!isShow){				
			
			// Resets the prompt text each time the panel opens.
			IDenter.text = "Enter coupon ID";

			isShow = true;			
			TweenPosition.Begin(this.gameObject,1.0f,this.gameObject.transform.localPosition);
			tp.from = this.transform.localPosition;
			tp.to = new Vector3(0f,130f,-10f);			
			tp.eventReceiver = this.gameObject;
			tp.callWhenFinished = "enabledFinished";
			tp.duration = 0.5f;
			tp.enabled = true;
					
		}else if(isShow){			
			TweenPosition.Begin(this.gameObject,1.0f,this.gameObject.transform.localPosition);
			tp.from = this.transform.localPosition;
			tp.to = new Vector3(0f,-350f,-10f);
			tp.eventReceiver = this.gameObject;
			tp.callWhenFinished = "disabledFinished";
			tp.duration = 0.5f;
			tp.enabled = true;		
		}
	}

	void enabledFinished(){
		ManagerHome.Instance.panelMoving = false;
	}

	void disabledFinished(){
		// isShow turns false only here, after the slide out ends, whereas it turns true as soon as
		// the slide in starts.
		isShow = false;
		ManagerHome.Instance.panelMoving = false;
		gameObject.SetActiveRecursively (false);
		ManagerHome.Instance.currentPanel = GlobalEnums.enumGameUIRoot.Menu;
	}
}
