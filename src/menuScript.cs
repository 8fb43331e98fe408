using UnityEngine;

/// <summary>
/// Shows the coin count, updated every frame.
/// </summary>
public class menuScript : MonoBehaviour {

	public UILabel labelCoins;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {			

		labelCoins.text = GlobalVars.coinsToString(GlobalVars.Instance.coins);
	}

}
