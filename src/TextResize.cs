/*
 * Shrinks a UILabel evenly when its displayed width exceeds targetSize, and records its starting x
 * scale so goInitSize can restore it.
 */
using UnityEngine;

public class TextResize : MonoBehaviour {

	private UILabel lbl;
	public int targetSize;
	public bool resizeMe;
	public float initSize;
	// Use this for initialization
	void Awake () {
		lbl = GetComponent<UILabel>();
		initSize = lbl.transform.localScale.x;
	}
	
	void Start () {
		if(resizeMe) goResize();
	}

	void Update () {
	}

	void goResize(){
		// Displayed width is relativeSize times scale; e.g. relativeSize.x 5 at scale 40 gives
		// 200, so with targetSize 150 both x and y become 150/5 = 30.
		Vector2 r = new Vector2(lbl.relativeSize.x*lbl.transform.localScale.x, lbl.relativeSize.y * lbl.transform.localScale.y);
		if(r.x > targetSize)
			lbl.transform.localScale = new Vector3(targetSize/lbl.relativeSize.x, targetSize/lbl.relativeSize.x, lbl.transform.localScale.z);
	}
	void goInitSize(){
		lbl.transform.localScale = new Vector3(initSize, initSize, lbl.transform.localScale.z);
	}
}
