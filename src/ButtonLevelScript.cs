/*
 * Level-select button: setters fill in its number, caption, sprite or tint and lock state. A click
 * either starts the Game scene at that level or, when locked, shows the lock dialog.
 */
using UnityEngine;

public class ButtonLevelScript : MonoBehaviour 
{
	public UILabel label;
	public UISprite background;

    /// <summary>
    /// Stays -1 until setLevelNum runs, so an unlocked button clicked before then selects level -1.
    /// </summary>
    public int levelNum = -1;
    public bool unlock = true;

    void Start()
	{
    
	}
	
	void Update()
	{
	}

    public void setLevelNum(int n)
    {
        this.levelNum = n;
    }

    public void setLabel(string txt)
    {
        this.label.text = txt;
    }

    public void setBackground(string txt)
    {
        this.background.spriteName = txt;
    }

    public void setBackground(Color c)
    {
        this.background.color = c;
    }

    public void setUnlock(bool _unlock)
    {
        this.unlock = _unlock;
    }

	void OnClick()
	{
        if (!this.unlock)
        {
            ManagerHome.Instance.PanelDial.GetComponent<dialScript>().levelLock(this.levelNum + 1);
            ManagerHome.Instance.showPanelDial();
        }
        else
        {
            GlobalVars.Instance.selectedLevel = levelNum;
            Application.LoadLevel("Game");
        }
	}
}
