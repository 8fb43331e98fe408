using UnityEngine;

/// <summary>
/// Hidden trigger: every tenth click opens the ticket panel, then the count restarts.
/// </summary>
public class PieceSecretScript : MonoBehaviour {
	private int nbClick;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		nbClick++;
		if(nbClick == 10){
			nbClick = 0;
			ManagerHome.Instance.showPanelTicket();
		}
	}
}
