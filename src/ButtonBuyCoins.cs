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
	/// Buys this button's coin pack through the store.
	/// </summary>
	void OnClick()
	{
        parent.BuyInApp(id);
	}

}
