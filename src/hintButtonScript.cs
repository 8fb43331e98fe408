/*
 * Applies the hint selected in ManagerGame to the word row that owns this button, then turns the
 * hint button off; other hint values only turn it off.
 */
using UnityEngine;

public class hintButtonScript : MonoBehaviour 
{
	void Start()
	{
	}
	
	void Update()
	{
	}

	void OnClick()
	{
        switch(ManagerGame.Instance.hint)
        {
            case GlobalEnums.enumHint.FirstLetter:
                ManagerGame.Instance.hint_first_letter(this.transform.parent.gameObject);
                break;
            case GlobalEnums.enumHint.Word:
                ManagerGame.Instance.hint_word(this.transform.parent.gameObject);
                break;
        }
        ManagerGame.Instance.activeHintButton(false);
    }
}
