using UnityEngine;


/// <summary>
/// Picks title and Dalrevan artwork from the device language; only French also checks the country
/// to tell Canada from France.
/// </summary>
public class SwitchTitle : MonoBehaviour {

	[Header("Title")]
	public Texture logo_en;
	public Texture logo_fr;
	public Texture logo_nl;
	[Header("Dalrevan")]
	public Texture dalrevan_en;
	public Texture dalrevan_frfr;
	public Texture dalrevan_frca;

	[Header("UITextures")]
	public UITexture title;
	public UITexture dalrevanLogo;
	private Vector2 baseScale;
	private float coefScale;
	// Use this for initialization
	void Awake () {
		// Width of the starting texture; used in the height formula after the texture is swapped.
		baseScale = new Vector2(dalrevanLogo.mainTexture.width, dalrevanLogo.mainTexture.height);
		coefScale = 1;
		switch (Application.systemLanguage) {
		case SystemLanguage.English:
			title.mainTexture = logo_en;	
			dalrevanLogo.mainTexture = dalrevan_en;	
			coefScale = 1.2f;
			break;
		case SystemLanguage.French:
			string country = PluginScript.Instance.getCountryCode();
			country = country.ToUpper();
			title.mainTexture = logo_fr;
			Debug.Log("country : " + country);
			if(country == "CA")
			{
				dalrevanLogo.mainTexture = dalrevan_frca;	
				coefScale = 1.2f;
			}
			else
			{
				dalrevanLogo.mainTexture = dalrevan_frfr;	
				coefScale = 1f;
			}
			break;
		case SystemLanguage.Dutch:
			title.mainTexture = logo_nl;
			// Dutch and other languages hide the Dalrevan logo, though its scale is still
			// recomputed below.
			dalrevanLogo.enabled = false;
			dalrevanLogo.gameObject.SetActive(false);
			break;
		default:
			title.mainTexture = logo_en;	
			dalrevanLogo.enabled = false;
			dalrevanLogo.gameObject.SetActive(false);
			break;
		}
		// Y scale = new texture height / (base width / current x scale), times coefScale. Example:
		// base width 200, x 100, new height 50 gives 50 / 2 = 25, times 1.2 gives 30.
		dalrevanLogo.transform.localScale = new Vector3(dalrevanLogo.transform.localScale.x, dalrevanLogo.mainTexture.height/(baseScale.x/dalrevanLogo.transform.localScale.x), dalrevanLogo.transform.localScale.z)*coefScale;

	}
	
	void Start () {
	
	}
	void Update () {
	
	}
}
