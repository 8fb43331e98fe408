using UnityEngine;

/// <summary>
/// One draggable letter tile of a word. index is the slot the tile is in. The tile counts as
/// positioned when its object name matches the letter expected in that slot of
/// WordScript.listLetters.
/// </summary>
public class ButtonScript : MonoBehaviour {
	
	// Ttaille du bouton au dpart
	private Vector3 baseSize;
	// Ttaille du bouton lorsqu'il passe en avant
	private Vector3 bigSize;
    /// <summary>
    /// The scale multiplier applied while the tile is pressed: a tile of scale 1 grows to 1.1.
    /// </summary>
    private float size = 1.1f;
    private int tailleCellule;
	private float factor;
    
    public bool hintUsed;
	
	// Sert  connaitre la position actuelle du bouton
	public int index;
    // Detemine si l'on est en train d'appuyer sur le bouton
	public bool isPressedButton;
	public bool positioned;
    // Sprite du bouton
	public UISprite background;
	public UILabel label;
    public WordScript wordParent;

    public bool autoMove;
    public Vector3 autoMovePostion;
    public Vector3 currentPostion;
    public float autoMoveFactor;

    void Awake()
    {

    }

	void Start () {
        // baseSize is read from the scale set in the editor, so that scale must be in place before
        // Start runs.
        positioned = false;
        baseSize = gameObject.transform.localScale;
		isPressedButton = false;
		bigSize = new Vector3(baseSize.x * size, baseSize.y * size, baseSize.z * size);
        letterOff();
        // Runs at startup without any press, so tiles that already sit in the right slot are
        // marked from the start.
        firstVerifLetter();
	}
	
	void Update () {       
        if (autoMove)
        {
            OnDragMe();
            isPressedButton = true;
            // Speed is inverse to distance, so every hint move lasts about distance/200 seconds,
            // e.g. 400 units take 2 s. A zero distance divides by zero and gives an infinite
            // factor, which Lerp clamps to the end point at once.
            autoMoveFactor += 1 * Time.deltaTime /((Mathf.Abs(currentPostion.x - autoMovePostion.x) / 200.0f));
            transform.localPosition = Vector3.Lerp(currentPostion, autoMovePostion, autoMoveFactor);
            // Exact Vector3 equality only holds once autoMoveFactor has reached at least 1 and
            // Lerp has clamped to the target.
            if (transform.localPosition == autoMovePostion)
            {
                SoundManager.Instance.playSound(SoundType.switche);
                isPressedButton = false;
                autoMove = false;
                // The hint chain moves on before this tile is checked, so the next hinted letter
                // can start moving.
                wordParent.nextLetterHint();
                letterOn();
                verifLetter();

            }

        }
        if (isPressedButton)
        {
            // The pop-out takes 0.5 s each way. factor is clamped to 0..1 just below.
            factor += 2*Time.deltaTime;
        }
        else
        {
            factor -= 2*Time.deltaTime;
        }
        mettreEnAvant(isPressedButton);
        factor = Mathf.Clamp(factor, 0.0f, 1.0f);
        gameObject.transform.localScale = Vector3.Lerp(baseSize, bigSize, factor);

	}

    //------------ Quand on relache le bouton on met prend la nouvelle valeur de la position(index) (entre 0 et le nbLetter de l'esclave) ----------//
	void OnPress(bool isPressed){
        // While a hint is moving the tile, touches are ignored so the player cannot fight the
        // animation.
        if (autoMove)
        {
            return;
        }
       
        // Skips repeated press events that carry the same state.
        if (isPressed == isPressedButton) return;
        if (ManagerGame.Instance.hint != GlobalEnums.enumHint.None) return;
        // Once the word is found and the tile has shrunk back, the tile's button is switched off
        // for good.
        if (wordParent.wordFound && factor == 0.0f)
        {
            gameObject.GetComponent<UIButton>().enabled = false;
            return;
        }
		isPressedButton = isPressed;
        SoundManager.Instance.playSound(SoundType.switche);

		if (!isPressed)
		{
            // On release the tile snaps to its slot and is checked again.
            Align();
            verifLetter();
		}

	}

    // ------------ On garde le bouton a leau pour quil passe au-dessus des autres lettres ----------//

	void mettreEnAvant(bool avant){
		if (avant)
		{
            // The tile is moved forward to z = -3 with depth 100 so it draws above the other
            // letters while dragged.
            gameObject.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -3);
			background.depth = 100;

		}
		else
		{
            gameObject.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
			background.depth = 0;
		}
	}


    // ------------ Permet dans recaler en faisnt un rounding ----------//
    public void Align()
    {
        
        // tailleCellule is only set here. OnDragMe divides by it, so Align must run before any
        // drag or hint move, or the division is by zero.
        tailleCellule = transform.parent.GetComponent<WordScript>().cellWidth;
        transform.localPosition = new Vector3(tailleCellule * index, transform.localPosition.y, 0);
        currentPostion = transform.localPosition;
    }
	
    
    // ------------ Boolen qui correspond a la posion de la lettre ----------//
	void OnDrag(Vector2 delta) {
        if (autoMove)
        {
            return;
        }
        if (transform.parent.GetComponent<WordScript>().wordFound) return;
		if (!isPressedButton)  return;
        
		// Uses the first camera in the scene to turn the drag delta into a world position. Only x
		// follows the finger.
		Camera camera = Camera.allCameras[0];
		Vector2 screenPos = camera.WorldToScreenPoint(transform.position);
		screenPos = new Vector2 (screenPos.x + delta.x , screenPos.y + delta.y);
		Vector3 pos = camera.ScreenToWorldPoint (screenPos);
		transform.position = new Vector3 (pos.x,transform.position.y,transform.position.z);
		
		// On calcul au dpart l'index (la position de la lettre au d part) pour la comparer a la position souhaite
        OnDragMe();

	}

    private void OnDragMe()
    {
		// On calcul donc la nouvelle position de la lettre
        index = Mathf.RoundToInt(transform.localPosition.x / tailleCellule);
        // On bride les valeurs pour linterieur du mot
        index = Mathf.Clamp(index, 0, wordParent.nbLetter - 1);
        // On met donc vraiment la position de la lettre en fonction de l'index
        transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, 0.0f, transform.parent.GetComponent<WordScript>().wordLength),
                                                        Mathf.Clamp(transform.localPosition.y, 0.0f, transform.parent.GetComponent<WordScript>().wordLength),
                                                        transform.localPosition.z);
    }
	
    public void firstVerifLetter()
    {
        string maLettre = transform.parent.GetComponent<WordScript>().listLetters[index];

    string maLettre2 = gameObject.name;
    if (maLettre.Equals(maLettre2) && !wordParent.wordFound)
    {
        positioned = true;
        wordParent.verifWordFirst();
        // The tile is lit on a correct placement at startup only for Challenge levels 3 or lower,
        // or when a hint placed it.
        if ((ManagerGame.Instance.user_level <= 3 && ManagerGame.Instance.gameMode == GlobalEnums.enumGame.Challenge) || hintUsed)
        {
            letterOn();
        }
    }
    else
    {
        letterOff();
        positioned = false;
    }
    }

    // ------------ Verification de la lettre ----------//
    public void verifLetter()
    {
        string maLettre = transform.parent.GetComponent<WordScript>().listLetters[index];
        string maLettre2 = gameObject.name;
        if (maLettre.Equals(maLettre2) && !wordParent.wordFound)
        {
            positioned = true;
            wordParent.verifWord();
            // After a player move the lighting threshold is level 5 or lower, which is looser than
            // the startup check.
            if ((ManagerGame.Instance.user_level <= 5 && ManagerGame.Instance.gameMode == GlobalEnums.enumGame.Challenge )|| hintUsed)
            {
                letterOn();
            }
        }
        else
        {
            letterOff();
            positioned = false;
        }
    }

    // ------------ Manage les differentes couleurs de la lettre ----------//
    public void letterOn()
    {
        background.spriteName = "ELM_Case_ON";
    }

    public void letterOff()
    {
        background.spriteName = "ELM_Case_OFF";
    }

    public void letterGood()
    {
        background.spriteName = "ELM_Case_GOOD";
    }
}
