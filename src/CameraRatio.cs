using UnityEngine;

public class CameraRatio : MonoBehaviour {
	
	public UITexture backgroundTexture;
	// Use this for initialization
	void Start () {
		// Fixes the camera aspect at 800:480 whatever the screen shape is. The background scale
		// always works out to 800 x 480, because Screen.width * (800/Screen.width) cancels out.
		GetComponent<Camera>().aspect = 800.0f / 480.0f;
		backgroundTexture.transform.localScale = new Vector3(Screen.width * (800.0f/Screen.width),Screen.height*(480.0f/Screen.height),1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
