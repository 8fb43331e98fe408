using UnityEngine;

public class MoneyTombe : MonoBehaviour {

    // Use this for initialization
    void Start() { }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Private and called from nowhere in this file, so it must be invoked by name from outside. It
    /// starts the good job label animation, then hides this object and all its children.
    /// </summary>
    private void disabled()
    {
        ManagerGame.Instance.goodJobPanel.GetComponent<goodJobScript>().animeLabel();

        gameObject.SetActiveRecursively(false);
    }
}
