/*
 * Shows a badge numbered by the highest price tier the current coins reach: the checks run from
 * allHintPrice down to firstLetterPrice, giving 6 to 1, or 0 when coins cover none.
 */
using UnityEngine;

public class shopButton : MonoBehaviour
{

    public UISprite sprite;
    public UILabel label;

    private int mustBuy;    // Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Refresh()
    {
        // Hidden first so a badge from an earlier Refresh does not remain when the count falls to
        // 0.
        sprite.gameObject.SetActiveRecursively(false);
        label.gameObject.SetActiveRecursively(false);

        // The first price met wins; e.g. coins that reach wordPrice but not allHintPrice, allPrice
        // or randomHintPrice give 3.
        if (GlobalVars.Instance.coins >= GlobalVars.Instance.allHintPrice)
        {
            mustBuy = 6;
        }
        else if (GlobalVars.Instance.coins >= GlobalVars.Instance.allPrice)
        {
            mustBuy = 5;
        }
        else if (GlobalVars.Instance.coins >= GlobalVars.Instance.randomHintPrice)
        {
            mustBuy = 4;
        }
        else if (GlobalVars.Instance.coins >= GlobalVars.Instance.wordPrice)
        {
            mustBuy = 3;
        }
        else if (GlobalVars.Instance.coins >= GlobalVars.Instance.lettersPrice)
        {
            mustBuy = 2;
        }
        else if (GlobalVars.Instance.coins >= GlobalVars.Instance.firstLetterPrice)
        {
            mustBuy = 1;
        }
        else
        {
            mustBuy = 0;
        }

        if (mustBuy > 0)
        {
            sprite.gameObject.SetActiveRecursively(true);
            label.gameObject.SetActiveRecursively(true);
            // Shows the tier number itself, not a price or a coin count.
            label.text = ""+mustBuy;
        }
    }
}
