/*
 * Runs an intro screen that, while the next scene loads in the background, fetches a list of
 * promoted apps from a server, shows them as buttons in a scrolling list and reports clicks on
 * them. Start picks the endpoint and logos from forDalrevan and the system language, sends the
 * list request, then starts the scene load with activation held back. WaitForRequest takes the
 * list from a 15-minute file cache or the network, retrying failures, then loadJsonInApiObj fills
 * apiPreHome.items and jsonReady builds one button per item, after which Update scrolls the list.
 * loadNextScene, called from outside or by the Escape key, releases the held scene.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System;
using Nix.Maths;
using WorkAround;
using AndroidPlugin;
using Nix.Text.Json;
using Nix.Text;
using Ionic.Zlib;

public class MagmaIntroScreen : MonoBehaviour
{
	/// <summary>
	/// Parsed list items; loadJsonInApiObj appends to it and jsonReady reads it by index to build
	/// the buttons.
	/// </summary>
	[SerializeField]
	public preHome apiPreHome = new preHome ();

	[Serializable]
	public class preHome
	{
		[Serializable]
		public class preHomeItem
		{
			public string appid = "0";
			public string name = string.Empty;
			public string pname = string.Empty;
			public string url = string.Empty;
			public string iconurl = string.Empty;
		}
		public List<preHomeItem> items = new List<preHomeItem> ();
	}

	[Header("Settings")]
	public bool forDalrevan;
	/// <summary>
	/// Sent as "pn" with every request; Start only logs an error for "0", "NOTSET" or empty, while
	/// getAppPackageName throws only when it is empty.
	/// </summary>
	public string PackageName;

	[Header ("Touch and i break your legs")]
	public GameObject MagmaLogo;		// Logo classique
	public GameObject MagmaDalrevanLogo;		// Logo smalltalk
	public GameObject NotreTempsLogo;		// Logo partenaire (Europe)
	public GameObject BelAgeLogo;		// Logo partenaire (Canada)
	public GameObject GoodTimesLogo;		// Logo partenaire (anglais)

	[Space(10)]
	public GameObject MagmaTop;
	public GameObject lblFrom;

	[Space(10)]
	public GameObject prefabButtonForList;
	public GameObject wrapContent;
	public GameObject uiScrollView;
	public UISlider uiSlider;
	public UILabel labelProgress;

	[Space(10)]
	public UITexture logo;
	public Texture logoEn;
	public Texture logoFr;
	public Texture logoNl;

	// Define if an item was clicked or not to track informations
	bool clickedGameItem = false;

	// Singleton
	private static MagmaIntroScreen instance = null;
	/// <summary>
	/// Null until the first Awake runs; getAppPackageName reads PackageName through it rather than
	/// through this.
	/// </summary>
	public static MagmaIntroScreen Instance {
		get { return instance; }
	}

	/// <summary>
	/// A second instance destroys both its component and its GameObject and returns, so the first
	/// one keeps the slot.
	/// </summary>
	void Awake ()
	{
		// Singleton
		if (instance != null && instance != this) {
			UnityEngine.Object.Destroy (this);
			UnityEngine.Object.Destroy (this.gameObject);

			Debug.Log ("Destroy MainManager instance !");
			
			return;
		} else {
			instance = this;
		}
	}

	// MMUSIA Settings
	public static string apiUrl;
	/// <summary>
	/// Counts failed network attempts; retries happen while it is at most 2, so a request that
	/// always fails is sent four times: failures move it 0→1, 1→2, 2→3, and the fourth failure sees
	/// 3 and falls back to the cache.
	/// </summary>
	int trycount = 0;

	// Use this for initialization
	void Start ()
	{
		if (forDalrevan) {
			apiUrl = "https://partner.prehome.example/api/mmusiantph.ashx";
			MagmaDalrevanLogo.SetActive (true);

			switch (Application.systemLanguage) {
			case SystemLanguage.English:	// En
				logo.mainTexture = logoEn;
				GoodTimesLogo.SetActive (true);
				break;
			case SystemLanguage.French:		// Fr
				// Upper-cased so "ca" also matches; French in Canada gets one partner logo, French
				// elsewhere gets the other.
				string countryCode = PluginScript.Instance.getCountryCode ();
				countryCode = countryCode.ToUpper ();

				logo.mainTexture = logoFr;
				if (countryCode == "CA") {
					BelAgeLogo.SetActive (true);
				} else {
					NotreTempsLogo.SetActive (true);
				}

				break;
			case SystemLanguage.Dutch:		// Du
				logo.mainTexture = logoNl;
				NotreTempsLogo.SetActive (true);
				break;
			// Every unlisted language gets the English texture with the same partner logo as Dutch
			// and non-Canadian French.
			default:
				logo.mainTexture = logoEn;
				NotreTempsLogo.SetActive (true);
				break;
			}
		} else {
			apiUrl = "https://api.prehome.example/api/mmusiaph.ashx";
			MagmaLogo.SetActive (true);
		}

		// PackageName Control
		if (PackageName == "0" || PackageName == "NOTSET" || PackageName == string.Empty) {
			// Only logs; Start goes on and getAppPackageName throws later if the name is empty.
			Debug.LogError ("PACKAGENAME NOT SET IN INTROSCREEN !!!");
		}

		// Start MMUSIA
		StartMMUSIA ();

		// Start LoadingData
		StartCoroutine (loadCoroutine ());

		// Tracking
		PluginScript.Instance.track ("IntroScreen/");
	}

	// Unload the screen and go to the main game
	public void loadNextScene ()
	{
		// Activation de la mise a jour
		async.allowSceneActivation = true;

		// MMUSIA Analytics
		if (clickedGameItem) {
			// clickedGameItem is set by preHomeClick, so this records whether any item was clicked
			// before leaving.
			PluginScript.Instance.track ("IntroScreen/PlayButton/ClickedItem");
		} else {
			PluginScript.Instance.track ("IntroScreen/PlayButton/NOTClickedItem");
		}
	}

	// Main function to load preHome from Server
	public void StartMMUSIA ()
	{
		// Only delegates; retries in WaitForRequest call loadUrlParam directly.
		loadUrlParam ();
	}

	// Request a preHome from the server
	public void loadUrlParam ()
	{
		// Fields are device id, language ("fr" only for French, so Dutch sends "en"), package name
		// and platform.
		WWWForm form = new WWWForm ();
		form.AddField ("di", Core.getUniqueID ());
		form.AddField ("lng", SystemLanguage.French.Equals (Application.systemLanguage) ? "fr" : "en");
		form.AddField ("pn", getAppPackageName ());
		form.AddField ("os", getPlatformString ());

		// Set headers to allow GZIP encoded response
		Dictionary<string, string> headers = new Dictionary<string, string>();
		// Lets the server answer with gzip; WaitForRequest checks the response header before
		// decompressing.
		headers.Add("Accept-Encoding", "gzip");

		Debug.Log ("loading url : " + apiUrl);

		// Passing form data makes this a POST; the request starts here and the coroutine only
		// waits for it.
		WWW www = new WWW (apiUrl, form.data, headers);
		StartCoroutine (WaitForRequest (www));
	}

	IEnumerator WaitForRequest (WWW www)
	{
		// The cache is checked before waiting on the request, so when it is fresh the request
		// already sent by loadUrlParam is never read.
		if (File.Exists (Application.persistentDataPath + "/mmusiaprehomejsoncache")) {
			// The cache stays valid for 15 minutes after its last write: written at 10:00, it is
			// used until 10:15.
			if (File.GetLastWriteTime (Application.persistentDataPath + "/mmusiaprehomejsoncache").AddMinutes (15) > DateTime.Now) {
				Debug.Log ("Recup du json dans le cache !");
				Debug.Log (File.GetLastWriteTime (Application.persistentDataPath + "/mmusiaprehomejsoncache"));
				Debug.Log (File.GetLastWriteTime (Application.persistentDataPath + "/mmusiaprehomejsoncache").AddMinutes (15));
				Debug.Log (DateTime.Now);
				loadJsonInApiObj (WorkAround.IO.File.ReadAllText (Application.persistentDataPath + "/mmusiaprehomejsoncache"));
				jsonReady ();
				yield break;
			}
		}
		// Waits for the request to finish.
		yield return www;

		// check for errors
		if (string.IsNullOrEmpty (www.error) && www.isDone) {
			// Stays null unless the response is gzip encoded, in which case it falls back to the
			// plain text.
			string s = null;
			// Detect if content is gzip compressed
			if (www.responseHeaders.ContainsKey ("CONTENT-ENCODING")) {
				// The lookup uses this upper-case header key exactly.
				string encoding = www.responseHeaders ["CONTENT-ENCODING"];
				if (encoding.Contains ("gzip")) {
					// Ionic.Zlib decompresses the raw bytes straight to a string.
					s = GZipStream.UncompressString (www.bytes);
				} 
			} 
			if (s == null) {
				s = www.text;
			}

			Debug.Log (s);
			// Parsing happens before caching, so a response that throws while parsing is never
			// written to the cache.
			loadJsonInApiObj (s);

			// Register prehome in cache
			if (File.Exists (Application.persistentDataPath + "/mmusiaprehomejsoncache")) {
				// Deleting and rewriting replaces the old body and refreshes the write time,
				// restarting the 15-minute window.
				File.Delete (Application.persistentDataPath + "/mmusiaprehomejsoncache");
			}

			WorkAround.IO.File.WriteAllText (Application.persistentDataPath + "/mmusiaprehomejsoncache", s);
			jsonReady ();
		} else {
			Debug.LogError (www.error);

			// Waits half a second, then loadUrlParam starts a new request and coroutine; this one
			// ends.
			if (trycount <= 2) {
				trycount = trycount + 1;
				yield return new WaitForSeconds (0.5f);

				loadUrlParam ();
			} else {
				// After the retries, the cache is used whatever its age; with no cache file
				// nothing is built and jsonIsLoaded stays false, so the list never scrolls.
				if (File.Exists (Application.persistentDataPath + "/mmusiaprehomejsoncache")) {
					string s = WorkAround.IO.File.ReadAllText (Application.persistentDataPath + "/mmusiaprehomejsoncache");

					if (s == null) {
						s = www.text;
					}
					// json decode
					loadJsonInApiObj (s);
					jsonReady ();
				}
			}
		}
	}

	/// <summary>
	/// Expects a top-level object with "OK" and "items"; items are added only when "OK" reads "1",
	/// and each item must carry all five keys, whose values are turned into strings. New items are
	/// appended, never replacing earlier ones.
	/// </summary>
	public void loadJsonInApiObj (string str)
	{
		Dictionary<string,object> dict = MagmaJson.Deserialize (str) as Dictionary<string,object>;

		if (dict ["OK"].ToString () == "1") {			
			Debug.Log ("OK");
			
			Debug.Log (((List<object>)dict ["items"]).Count);
			
			List<object> list = (List<object>)dict ["items"];
			
			// Each entry is cast to a dictionary, so an entry of any other type throws
			// InvalidCastException.
			foreach (Dictionary<string,object> itemNews in list) {
				preHome.preHomeItem tmp = new preHome.preHomeItem ();
				
				tmp.appid = itemNews ["appid"].ToString ();
				tmp.name = itemNews ["name"].ToString ();
				tmp.pname = itemNews ["pname"].ToString ();
				tmp.url = itemNews ["url"].ToString ();
				tmp.iconurl = itemNews ["iconurl"].ToString ();
				
				apiPreHome.items.Add (tmp);
			}
		}
	}

	// Get platform info
	public string getPlatformString ()
	{
		// Returns "android" on every platform.
		return "android";
	}

	// Get MMUSIA settings "PackageName"
	public string getAppPackageName ()
	{
		// Throwing here stops the request that called it from being sent.
		if (string.IsNullOrEmpty (Instance.PackageName)) {
			throw new UnityException ("NO PACKAGENAME SET IN MMUSIA PREHOME UNITY MANAGER !!!");
		}

		return Instance.PackageName;
	}

	// Manage view position
	void Update ()
	{
		// Once the buttons exist, the list drifts left at 10 units per second whatever the frame
		// rate: at 60 fps that is about 0.17 per frame.
		if (jsonIsLoaded) {
			uiScrollView.GetComponent<UIDraggablePanel> ().MoveRelative (new Vector3 (-10 * Time.deltaTime, 0, 0));
		} 

		// Escape, which Unity also raises for the Android back button, leaves the intro screen.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			loadNextScene ();
		}

		checkScreenRotation ();
	}

	/// <summary>
	/// Holds the last "width/height" seen, such as "1280/720"; starting empty makes the first
	/// Update always lay out the list.
	/// </summary>
	string tmpScreenFingerPrint = string.Empty;

	public void checkScreenRotation ()
	{
		if (tmpScreenFingerPrint != Screen.width + "/" + Screen.height) {
			// Root scale factor
			float scaleRootFactor = this.GetComponent<UIRoot>().pixelSizeAdjustment;
			
			tmpScreenFingerPrint = Screen.width + "/" + Screen.height;
			
			// Both orientations get the same clip: 90% of the screen width scaled by the root's
			// pixel adjustment, 150 high; 1280 wide at factor 1 gives 1152.
			if (Screen.width > Screen.height) {
				//LANDSCAPE
				uiScrollView.GetComponent<UIPanel> ().clipRange = new Vector4 (0, 0, (Screen.width * scaleRootFactor * 0.9f), 150);
			} else {
				//PORTRAIT					
				uiScrollView.GetComponent<UIPanel> ().clipRange = new Vector4 (0, 0, (Screen.width * scaleRootFactor * 0.9f), 150);
			}
			
			//Repositionne la liste NGUI
			wrapContent.GetComponent<UIGrid> ().repositionNow = true;
			// Re-lays out the grid so the buttons fit the new clip range.
			wrapContent.GetComponent<UIGrid> ().Reposition ();
		}
	}

	// When we click on an ads
	public void preHomeClick (preHome.preHomeItem ns)
	{
		// Tracking
		clickedGameItem = true;

		// The click report adds "a" = "cph" and the clicked item's pname as "pn2" to the fields
		// sent by loadUrlParam.
		WWWForm form = new WWWForm ();
		form.AddField ("di", Core.getUniqueID ());
		form.AddField ("a", "cph");
		form.AddField ("lng", SystemLanguage.French.Equals (Application.systemLanguage) ? "fr" : "en");
		form.AddField ("pn", getAppPackageName ());
		form.AddField ("pn2", ns.pname);
		form.AddField ("os", getPlatformString ());
		
		// Set headers to allow GZIP encoded response
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Accept-Encoding", "gzip, deflate");
		
		WWW www = new WWW (apiUrl, form.data, headers);
		// The server's answer is only logged; nothing else waits on it.
		StartCoroutine (ignoreResponse (www));

		// Each click is tracked under the item's pname.
		PluginScript.Instance.track ("IntroScreen/Click/" + ns.pname);
	}
	
	/// <summary>
	/// Waits on the click report and logs its outcome; no other code depends on its result.
	/// </summary>
	IEnumerator ignoreResponse (WWW www)
	{
		yield return www;
		yield return www;
		
		// check for errors
		if (string.IsNullOrEmpty (www.error) && www.isDone) {
			Debug.Log ("Click PreHome OK !");
		} else {
			Debug.LogError ("Click PreHome ERROR !!! : " + www.error);
		}
	}

	// Json loading is done
	void jsonReady ()
	{
		Debug.Log ("Received !");

		// Builds one button per item; reached on each path that loaded a list.
		for (int i = 0; i < apiPreHome.items.Count; i++) {
			// NGUITools.AddChild instantiates the prefab as a child of the grid content.
			GameObject tmpbutton = NGUITools.AddChild (wrapContent.gameObject, prefabButtonForList);
			// Keeps the prefab's x and y and moves the button to z -100.
			tmpbutton.transform.localPosition = new Vector3 (tmpbutton.transform.localPosition.x, tmpbutton.transform.localPosition.y, -100);
			tmpbutton.GetComponent<IntroScreenButton> ().cleanImageAndLabelInList ();
			tmpbutton.GetComponent<IntroScreenButton> ().pname = apiPreHome.items [i].name;
			tmpbutton.GetComponent<IntroScreenButton> ().itemFromApi = apiPreHome.items [i];
			// The name comes from the item index followed by "button".
			tmpbutton.name = Nix.Text.Utils.int2String0000 (i) + "button";

			// Load Preview Image
			StartCoroutine (getAppIcon (0.01f, tmpbutton, apiPreHome.items [i].iconurl, apiPreHome.items [i].name, apiPreHome.items [i].url));
		}
		
		wrapContent.GetComponent<UIGrid> ().repositionNow = true;
		wrapContent.GetComponent<UIGrid> ().Reposition ();

		// Enables the scrolling in Update.
		jsonIsLoaded = true;
	}

	// Just download the Icon
	IEnumerator getAppIcon (float waitTime, GameObject go, string url, string appName, string urlMarket)
	{
		// Waits 0.01 s, then hands the download to IntroScreenImageCacheManager with the button,
		// icon URL, name and store URL.
		yield return new WaitForSeconds (waitTime);
		IntroScreenImageCacheManager.Instance.getImageCache (go.GetComponent<IntroScreenButton> (),
		                                               url, null, string.Empty, appName, urlMarket);
	}

	private bool jsonIsLoaded = false;
	private AsyncOperation async = null; 

	IEnumerator loadCoroutine ()
	{
		Debug.Log ("Loading starts");

		// Loads build index 2 in the background; with allowSceneActivation false, Unity stops
		// progress at 0.9 and keeps isDone false until loadNextScene sets it to true.
		async = Application.LoadLevelAsync (2);
		async.priority = 0;
		async.allowSceneActivation = false;

		// Loops once per frame until the scene is activated.
		while (!async.isDone) {
			Debug.Log ("Loading Progress : " + async.progress);

			// Reaching 0.9 means loading is complete but held; the bar then waits 3 s and shows
			// 100% while the loop keeps running.
			if (async.progress == 0.9f) {
				Debug.Log ("Loading done - ACTIVATE SCENE");
				AsyncSceneReady = true;

				// Wait 3 seconds
				yield return new WaitForSeconds (3);

				// Set Progress
				uiSlider.sliderValue = 1;
				labelProgress.text = "100%";
			} else {
				// Progress in 0.1 => 0.9
				uiSlider.sliderValue = async.progress;
				// "{0:0}" rounds the percentage to a whole number.
				labelProgress.text = string.Format ("{0:0}", Nix.Maths.Utils.getPercent (1, async.progress, 0)) + "%";
			}
			// On te met en pause pour laisser le thread tourner
			yield return 0;
		}
	}

	/// <summary>
	/// Set once the load reaches the 0.9 hold point.
	/// </summary>
	private bool AsyncSceneReady = false;
}
