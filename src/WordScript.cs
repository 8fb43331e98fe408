/*
 * Builds one scrambled word as a row of letter tiles and runs the drag-to-reorder puzzle on it.
 * createWord spawns one tile per letter, keeps the solution in listLetters, then shuffles the
 * tiles' index values, and sorting btns by index keeps list position equal to slot. Each frame
 * Update lets one pressed tile move while the others are renumbered around it. The hint methods
 * queue tiles in btns2Move and drive them to their slots one after another through nextLetterHint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WordScript : MonoBehaviour 
{
	public int cellWidth;
	public int cellHeight;
	public int wordLength;
	public int nbLetter;
    public GameObject letter;
	public GameObject moving;
	public List<GameObject> btns;
	public List<string> listLetters;
	public int nbLettersFound;
	public bool wordFound;
	public GameObject hintButton;
	public UIButton livre;
    private float factor;

    public bool autoMove;
    public List<GameObject> btns2Move;
    private UIFont fontLetter;
    public bool first = true;

    /// <summary>
    /// Orders tiles by ButtonScript index, ascending, so sorting btns puts them in slot order.
    /// </summary>
    public class CompareIndex : IComparer<GameObject> 
    {
	    public int Compare(GameObject x, GameObject y) 
        {
			int ix = x.GetComponent<ButtonScript>().index; 
			int iy = y.GetComponent<ButtonScript>().index;
			return ix-iy;
        }
    } 

    private CompareIndex compareIndex = new CompareIndex();

	// Use this for initialization
	void Start () 
  	{
		moving = null;
	}
	
	// Update is called once per frame
	void Update () 
	{
    // In auto-move hint mode, hintWord plans every move once while first is true; when the word is
    // found, the mode ends and the manager moves on to the next word's hint.
    if (autoMove) {
        if (first)
        {
            hintWord();
            first = false;
        }
        
        if (wordFound) 
        {
            autoMove = false;
            ManagerGame.Instance.nextWordHint();
            return;
        }
    }

        if (wordFound)
        {
            foreach (GameObject go in btns)
            {
                go.GetComponent<ButtonScript>().letterGood();
            }
        }
        else
        {
            if (moving == null)
            {
                // The loop has no break, so if several tiles are pressed in one frame, the last
                // one in btns becomes the moving tile and the sound plays for each.
                foreach (GameObject go in btns)
                {
                    if (go.GetComponent<ButtonScript>().isPressedButton)
                    {
                        SoundManager.Instance.playSound(SoundType.switche);

                        moving = go;
                    }
                }
            }
            else
            {
                // Renumbers the other tiles around the moving one, skipping its slot: with four
                // tiles and the moving tile at index 1, the others get 0, 2 and 3 in list order.
                int index = 0;
                foreach (GameObject go in btns)
                {
                    if (go == moving)
                        continue;

                    if (index == moving.GetComponent<ButtonScript>().index)
                        index++;

                    go.GetComponent<ButtonScript>().index = index;
                    go.GetComponent<ButtonScript>().Align();
                    index++;

                    go.GetComponent<ButtonScript>().verifLetter();
                }

                //order btns in relation to index
                btns.Sort(compareIndex);

                // The moving tile is released only when it is neither held nor driven by a hint;
                // until then this branch reruns every frame.
                if (!moving.GetComponent<ButtonScript>().isPressedButton &&
                    !moving.GetComponent<ButtonScript>().autoMove)
                {
                    moving = null;
                }
            }
        }
  }

    public void alignAll()
    {
        foreach (GameObject go in btns)
        {
            go.GetComponent<ButtonScript>().Align();
        }
    }

    public void rangerTab() 
    {
        btns.Sort(compareIndex);
    }

    public void createWord(string[] word)
    {
        // Tiles are appended to whatever btns and listLetters already hold, so both lists describe
        // one word only if they start empty or null.
        nbLetter = word.Length;
       
        if (btns == null)
            btns = new List<GameObject>();

        if (listLetters == null)
            listLetters = new List<string>();

        // The last font-list entry is the default; the entries before it are searched for one
        // whose lng matches the selected language, and the first match wins.
        int listFontReplacementSize = fontManager.Instance.listFontReplacement.Count;
        fontLetter = fontManager.Instance.listFontReplacement[listFontReplacementSize-1].listFont[0];
        for (int i = 0; i < listFontReplacementSize - 1; i++)
        {
            if (fontManager.Instance.listFontReplacement[i].lng == GlobalVars.Instance.selectedLanguage.ToString())
            {
                fontLetter = fontManager.Instance.listFontReplacement[i].listFont[0];
                break;
            }
        }

        // Tiles are created in solution order, so listLetters holds the correct spelling; each
        // tile's name keeps the letter as given, while its label shows it upper-cased.
        for (int i = 0; i < word.Length; i++)
        {
            GameObject g = (GameObject)Instantiate(letter);
            g.transform.parent = transform;
            g.transform.localPosition = new Vector3(i * cellWidth, 0, 0);
            g.transform.localScale = Vector3.one;
            g.GetComponent<ButtonScript>().wordParent = this;
            g.GetComponent<ButtonScript>().index = i;
            g.GetComponent<ButtonScript>().label.font = fontLetter;
            g.GetComponent<ButtonScript>().label.text = word[i].ToUpper();
            g.name = word[i];
            btns.Add(g);
            listLetters.Add(g.name);
        }

        // Distance from the first tile's x to the last one's: five letters at a cellWidth of 60
        // give 240, which centres the hint button at 120.
        wordLength = (nbLetter - 1) * cellWidth;

        // The prefab field is replaced by the new instance, so from here on hintButton refers to
        // this word's own copy.
        this.hintButton = (GameObject)Instantiate(hintButton);
        this.hintButton.transform.parent = gameObject.transform;
        this.hintButton.transform.localPosition = new Vector3(wordLength/2f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        this.hintButton.transform.localScale = Vector3.one;
        this.hintButton.GetComponent<UIButton>().tweenTarget.transform.localScale = new Vector3(cellWidth * nbLetter + 10, cellHeight + 5, transform.localPosition.z);
        this.hintButton.GetComponent<BoxCollider>().size = new Vector3(cellWidth * nbLetter + 10, cellHeight + 5, transform.localPosition.z);
        this.hintButton.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().depth = -1;

        this.hintButton.SetActiveRecursively(false);
        
       mixWord();
        
		verifWordFirst();
	}

    public void verifWord()
    {
        verifWordFirst();

        if (wordFound)
            SoundManager.Instance.play3DSound(SoundType.magic);
    }
    
    public void verifWordFirst()
    {
        nbLettersFound = 0;
        // tab marks which slots are occupied; an index of btns.Count or more would throw here, so
        // indexes must stay a permutation of 0..Count-1.
        bool[] tab = new bool[btns.Count];
        foreach (GameObject go in btns)
        {
            tab[go.GetComponent<ButtonScript>().index] = true;
            if (go.GetComponent<ButtonScript>().positioned)
            {
                nbLettersFound++;
            }
        }

        foreach (bool pos in tab)
        {
            // When a slot is empty, the method returns and leaves wordFound as it was.
            if (!pos)
                return;
        }

        wordFound = nbLettersFound == btns.Count;

        if (!wordFound)
            return;

        // As with hintButton, the livre field becomes the instance, placed 30 units left of the
        // point one cell past the last tile.
        this.livre = (UIButton)Instantiate(livre);
        this.livre.transform.parent = gameObject.transform;
        this.livre.transform.localScale = Vector3.one;
        this.livre.transform.localPosition = new Vector3(nbLetter * cellWidth - 30, -12, transform.localPosition.z);

        if (ManagerGame.Instance.gameMode == GlobalEnums.enumGame.Challenge)
        {
            ManagerGame.Instance.verifLevelChallenge();
        }
        else
        {
            ManagerGame.Instance.verifLevelTimeAttack();
        }
    }
    
    public void mixWord()
    {
        bool isMix = false;
        List<string> words = new List<string>();

        // Saved words are loaded and checked only for the current level; otherwise the word is
        // always shuffled.
        if (ManagerGame.Instance.isCurrentLevel)
        {
            words = ManagerPref.Instance.loadWords(ManagerGame.Instance.langue, ManagerGame.Instance.difficulty);
            isMix = true;
        }

        bool change = true;

        #region control
        if (isMix && words != null)
        {
            string word = "";
            // Joins listLetters into the solution: letters c, a, t give "cat", and if the loaded
            // list contains "cat", the tiles stay in solved order.
            for (int i = 0; i < listLetters.Count; i++)
            {
                word += listLetters[i];
            }
            for (int i = 0; i < words.Count; i++)
            {
                if (words[i] == word)
                    change = false;
            }
            // Set whenever the list was loaded, even if the word is absent; createWord's following
            // call to verifWordFirst recomputes it unless that method returns early.
            wordFound = true;
        }
        #endregion 

        if(change)
            mixMe();
    }

    private void mixMe()
    {
        int tmp;
        foreach (GameObject btn in btns)
        {
            // Integer Random.Range excludes its maximum, so n is a valid position, and swapping
            // index values keeps them a permutation of the slots.
            int n = Random.Range(0, btns.Count);
            tmp = btn.GetComponent<ButtonScript>().index;
            btn.GetComponent<ButtonScript>().index = btns[n].GetComponent<ButtonScript>().index;
            btns[n].GetComponent<ButtonScript>().index = tmp;
        }

        //order btns in relation to index
        btns.Sort(compareIndex);

        alignAll();

        bool change = true;
        for (int i = 0; i < btns.Count; i++)
        {
            // If every tile already spells the word, it shuffles again, unless its letters are
            // all the same, as in a word of one letter, which no shuffle changes.
            if (btns[i].GetComponent<ButtonScript>().name != listLetters[i])
                change = false;
        }

        // Tiles are compared by letter, so an order that only swaps equal letters also counts as
        // solved and is reshuffled.
        if (change && listLetters.Exists(l => l != listLetters[0]))
        {
            mixMe();
        }
    }

    public void letterOn()
    {
        foreach (GameObject go in btns)
        {
            go.GetComponent<ButtonScript>().letterOn();
        }
    }

    public void hintWord()
    {
        if (this.wordFound)
            return;

        if (btns2Move == null)
            btns2Move = new List<GameObject>();

        //on créé une liste temporaire pour eviter les doublons dans le mot
        List<GameObject> btnsCreate = new List<GameObject>();
        btnsCreate.AddRange(btns);

        // For each slot, the first unclaimed tile with that letter gets a target x of cellWidth
        // times the slot and is queued; removing it from btnsCreate keeps a repeated letter, as in
        // "noon", from sending one tile to two slots.
        for (int i = 0; i < listLetters.Count; i++)
        {
            for (int y = 0; y < btnsCreate.Count; y++)
            {
                if (listLetters[i] == btnsCreate[y].name)
                {
                    btnsCreate[y].GetComponent<ButtonScript>().autoMovePostion = new Vector3(cellWidth * i, btnsCreate[y].transform.localPosition.y, 0);
                    // Only the tile for slot 0 starts now; the rest wait in btns2Move until
                    // nextLetterHint starts them.
                    if (i == 0)
                    {
                        SoundManager.Instance.playSound(SoundType.switche);
                        btnsCreate[y].GetComponent<ButtonScript>().autoMove = true;
                        btnsCreate[y].GetComponent<ButtonScript>().hintUsed = true;
                    }

                    btns2Move.Add(btnsCreate[y]);
                    btnsCreate.Remove(btnsCreate[y]);
                    break;
                }
            }
        }

    }

    public void nextLetterHint()
    {
        // Drops the queue head and starts the next tile; RemoveAt(0) on an empty queue throws.
        btns2Move.RemoveAt(0);
        if (btns2Move.Count > 0)
        {
            SoundManager.Instance.playSound(SoundType.switche);
            btns2Move[0].GetComponent<ButtonScript>().autoMove = true;
        }
        else
        {
            // Once the queue is empty the hint is cleared, except in All mode.
            if (ManagerGame.Instance.hint != GlobalEnums.enumHint.All)
                ManagerGame.Instance.hint = GlobalEnums.enumHint.None;
        }
    }

    public void hint_letters()
    {
        for (int i = 0; i < this.btns.Count; i++)
        {
            // Relies on btns being sorted by index, so position i is slot i.
            if (this.btns[i].name.Equals(this.listLetters[i]))
            {
                this.btns[i].GetComponent<ButtonScript>().letterOn();
                this.btns[i].GetComponent<ButtonScript>().hintUsed = true;
            }
        }
    }

    public void hint_first_letter()
    {
        //on créé une liste temporaire pour eviter les doublons dans le mot
        List<GameObject> btnsCreate = new List<GameObject>();
        btnsCreate.AddRange(btns);

        // Only the first matching tile is sent to slot 0 and started; the method returns right
        // after queuing it.
        for (int y = 0; y < btnsCreate.Count; y++)
        {
            if (listLetters[0] == btnsCreate[y].name)
            {
                btnsCreate[y].GetComponent<ButtonScript>().autoMovePostion = new Vector3(0, btnsCreate[y].transform.localPosition.y, 0);
                btnsCreate[y].GetComponent<ButtonScript>().autoMove = true;
                btnsCreate[y].GetComponent<ButtonScript>().hintUsed = true;
                btns2Move.Add(btnsCreate[y]);
                btnsCreate.Remove(btnsCreate[y]);
                return;
            }
        }
    }
}
