/*
 * Drives the end-of-level result panel: it fills in the result labels for the game mode and
 * animates won coins falling onto a coin counter. Refresh compares the global coin total with the
 * displayed one to set goAnime, and rewinds the display by the coins just won. animation builds a
 * pool of 40 coins on its first call and drops one per coin won, while animeLabel steps the
 * displayed count up toward the total.
 */
using UnityEngine;
using System.Collections.Generic;

public class goodJobScript : MonoBehaviour 
{
	public GameObject money;
	public UILabel labelMoney;

	private List<GameObject> listMoney;
	
	private  bool initPf = true;
	
	public UILabel words;
	public UILabel time;
	public UISprite sprite1;
	public UISprite sprite2;

    public bool goAnime = true;

    [HideInInspector]
    public int coinsAffiche = 0;

	public void animation()
	{
        // every 9 levels: ask for rating
        if (ManagerGame.Instance.user_level % 9 == 0 && ManagerGame.Instance.user_level != 0)
        {
            PluginScript.Instance.showAsk4Rate();
        }

		if (this.initPf) 
		{
			// The pool is built only once; coinsWin above 40 would index past listMoney in the
			// drop loop below.
			Spawner.InitPrefab(this.money, 40);
			this.listMoney = new List<GameObject>(); 
			for (int i = 0; i < 40; i++)
			{
				GameObject coin = Spawner.Instantiate(this.money, new Vector3(-295,300,0), Quaternion.identity);
				coin.transform.parent = transform;
				coin.transform.localScale = Vector3.one;
				this.listMoney.Add(coin);
			}
			this.initPf = false;
		}

        if (!goAnime)
        {
            disabledMoney();
        }
        else
        {

            if (ManagerGame.Instance.gameMode == GlobalEnums.enumGame.TimeAttack)
            {
                this.words.text = BaseTextManager.GetText("res_words") + " : " + ManagerGame.Instance.nbWordsFound;
                // Time shown is 120 seconds plus 10 per word found: five words give 170.
                int seconds = 120 + ManagerGame.Instance.nbWordsFound * 10;
                this.time.text = BaseTextManager.GetText("res_time") + " : " + ManagerGame.Instance.afficheTimer(seconds);
            }
            else if (ManagerGame.Instance.gameMode == GlobalEnums.enumGame.Challenge)
            {
                this.words.text = "";
                this.time.text = "";
            }

            for (int i = 0; i < this.listMoney.Count; i++)
            {
                this.listMoney[i].SetActiveRecursively(false);
            }

            for (int i = 0; i < ManagerGame.Instance.coinsWin; i++)
            {
                this.tombe(this.listMoney[i], i);
            }

            this.labelMoney.text = GlobalVars.coinsToString(this.coinsAffiche);
        }
	}

	public void tombe(GameObject o, int i)
	{
		o.SetActiveRecursively(true);
		TweenPosition.Begin(o, 1f, o.transform.localPosition);
		o.GetComponent<TweenPosition>().from = new Vector3(-295,300,0);
		o.GetComponent<TweenPosition>().to = new Vector3(-295,78.5f,0);
		// Coins fall from y 300 to 78.5 over one second, 0.3 s apart, so coin i = 3 starts at 0.9
		// s; at the end, the tween calls disabled on the coin itself.
		o.GetComponent<TweenPosition>().delay = (0.3f * i);
		o.GetComponent<TweenPosition>().eventReceiver = o;
		o.GetComponent<TweenPosition>().callWhenFinished = "disabled";
		o.GetComponent<TweenPosition>().Reset();
		o.GetComponent<TweenPosition>().enabled = true;
		o.GetComponent<TweenPosition>().Play(true);
	}

	public void animeLabel()
	{
        this.coinsAffiche++;
        // The label stops changing once the display reaches the global total, although
        // coinsAffiche keeps growing.
        if (this.coinsAffiche <= GlobalVars.Instance.coins)
        {
            this.labelMoney.text = GlobalVars.coinsToString(this.coinsAffiche);
            SoundManager.Instance.play3DSound(SoundType.coin);
        }
	}

	public void Refresh()
	{
		this.gameObject.GetComponentInChildren<shopButton>().Refresh();
		
		if(ManagerGame.Instance.gameMode == GlobalEnums.enumGame.TimeAttack)
		{
			this.sprite1.gameObject.SetActiveRecursively(true);
			this.sprite2.gameObject.SetActiveRecursively(true);
		}
		else if(ManagerGame.Instance.gameMode == GlobalEnums.enumGame.Challenge)
		{
			this.sprite1.gameObject.SetActiveRecursively(false);
			this.sprite2.gameObject.SetActiveRecursively(true);
		}
        int tmp = this.coinsAffiche;
		this.coinsAffiche = GlobalVars.Instance.coins;

        // If the total did not grow, nothing animates; otherwise the display starts coinsWin below
        // it so animeLabel can count up: a total of 150 with 20 won shows 130.
        if (tmp >= this.coinsAffiche)
        {
            goAnime = false;
        }
        else
        {
            goAnime = true;
            coinsAffiche = GlobalVars.Instance.coins - ManagerGame.Instance.coinsWin;
        }

        this.labelMoney.text = GlobalVars.coinsToString(this.coinsAffiche);


    }

    public void disabledMoney()
    {
        for (int i = 0; i < this.listMoney.Count; i++)
        {
            this.listMoney[i].SetActiveRecursively(false);
        }
    }
}
