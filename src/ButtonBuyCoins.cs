using UnityEngine;

public class ButtonBuyCoins : MonoBehaviour 
{
    private buyCoinsScript parent;

    public string id;
    public string idWindowsPhone8;

    void Start()
	{
        parent = this.transform.parent.GetComponent<buyCoinsScript>();
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Clicks do nothing here; id and parent are unused in this class.
	/// </summary>
	void OnClick()
	{

	}

}
