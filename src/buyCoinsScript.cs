/*
 * Shop panel that shows the coin total and passes purchases to PluginScript after a tracking
 * event. The last instance to run Awake becomes the static Instance.
 */
using UnityEngine;

public class buyCoinsScript : MonoBehaviour {

	public UILabel coins;
	public UILabel price1;
	public UILabel price2;
	public UILabel price3;
	public UILabel price4;
	
	private static buyCoinsScript instance;
	public bool inAppReady=false;
	
	
	// Use this for initialization
	void Start () {
		inAppReady=false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Awake() 
	{
		instance = this;
	}
	
	public static buyCoinsScript Instance {
		get {
			return instance;
		}
	}	
	
	public void Refresh(){
		coins.text=GlobalVars.coinsToString(GlobalVars.Instance.coins);
	}
	
	public void checkInAppPrice() {
	}
	
	/// <summary>
	/// Only marks that price data has arrived; the identifier and price are not written to the
	/// price labels.
	/// </summary>
	void OnInAppPrice(string identifier , string price){
		inAppReady = true;
	}
	
	public void BuyInApp(string identifier){
		PluginScript.Instance.track("InApp/buy/0");
		PluginScript.Instance.buyInApp(identifier);
	}
	
	
}
