/*
 * Keeps one persistent manager that loads a promoted app's icon, hands it to subscribers and opens
 * that app's link on click. The icon URL and link come either from a §-separated reply passed to
 * AppOfTheDayReady, or from a weighted list read from a cached file or a bundled resource. Icons
 * are cached on disk under a hash of their URL, so later loads skip the download. Subscribers
 * register through addOnLoaded, which also replays an icon that is already loaded.
 */
using System;
using System.Collections;
using UnityEngine;

public class AppOfTheDayU5 : MonoBehaviour {

	/// <summary>
	/// One line of the list file, split on ';': package name, app name, store ID, icon URL, weight.
	/// </summary>
	private class AppOfTheDayItem
	{
		public string Icon;
		public string PackageName;
		public string AppName;
		public string AppStoreID;
		public int Weight;
		/// <summary>
		/// WeightStart and WeightEnd are filled during selection as this item's cumulative weight
		/// range.
		/// </summary>
		public int WeightStart;
		public int WeightEnd;
		public AppOfTheDayItem(string icon, string packageName, string appName, string appStoreID, int weight) {
			Icon = icon;
			PackageName = packageName;
			AppName = appName;
			AppStoreID = appStoreID;
			Weight = weight;
		}
	}

	private static AppOfTheDayU5 instance = null;
	/// <summary>
	/// Prefers a root-level instance, the last one found if there are several; otherwise it creates
	/// a new object. DontDestroyOnLoad is applied on every access.
	/// </summary>
	public static AppOfTheDayU5 Instance {
		get {
			if (instance == null) {
				AppOfTheDayU5[] list = FindObjectsOfType<AppOfTheDayU5>();
				foreach (AppOfTheDayU5 inst in list)
				{
					if (! inst.transform.parent)
					{
						instance = inst;
					}
				}
			}

			// ReferenceEquals skips Unity's overloaded null check, so a new manager is made only
			// when no reference was assigned.
			if (object.ReferenceEquals (instance, null)) {
				GameObject aodUpdater = new GameObject();
				instance = aodUpdater.AddComponent<AppOfTheDayU5>();
				aodUpdater.name = "App Of Day Manager";
			}

			DontDestroyOnLoad(instance);

			return instance;
		}
	}
	
	private Texture texture;
	private string url = string.Empty;
	private string url2click = string.Empty;
	private string idAppOfDay = string.Empty;
	public event Action<Texture> onloaded = delegate {};
	public void addOnLoaded(Action<Texture> on)
	{
		onloaded += on;
		// Replays an icon that is already loaded, so late subscribers don't miss it.
		if(texture)on(texture);
	}
	
	
	public GameObject target;
	public string callback;
	// Use this for initialization
	void Start () {
		// Extra managers remove themselves, leaving the one Instance resolves to.
		if (Instance != this) {
			Destroy (this);
			return;
		}

		if (!gameObject) {
			return;
		}

		AppOfTheDayReady("NOAPPOFDAY");
	}

	public void AppOfTheDayReady(string AppOfDayParams)  
	{
		if(AppOfDayParams == "NOAPPOFDAY")
		{
			StartCoroutine(askAppOfDayAgain());
		}
		else
		{
			
			string[] param = AppOfDayParams.Split("§".ToCharArray());
			
			// Exactly four fields are expected: the first is ignored, then icon URL, ID and click
			// link. Any other count changes nothing.
			if (param.Length == 4)
			{
				url = param[1];
				idAppOfDay = param[2];
				url2click = param[3];

				StartCoroutine (loadAppOfTheDayIcon(url));
			}
		}
	}

	/// <summary>
	/// Shared by getIconByFile and askAppOfDayAgain, and reset in OnEnable.
	/// </summary>
	int getTryCount = 0;
	void getIconByFile()
	{
		getTryCount ++;
		// Bounds the delete-and-retry recursion below: the third call returns without loading.
		if (getTryCount > 2) {
			return;
		}
		System.Collections.Generic.List<AppOfTheDayItem> aodItemList = new System.Collections.Generic.List<AppOfTheDayItem>();
		if (System.IO.File.Exists (Application.persistentDataPath + "/appofdayios")) {
			string aodIosText = System.IO.File.ReadAllText(Application.persistentDataPath + "/appofdayios");
			// some checkup

			string[] ios_aod = aodIosText.Split ("\n".ToCharArray ());
			// Fewer than three lines counts as an incomplete file, which is deleted so the retry
			// reads the bundled resource.
			if (ios_aod.Length < 3) {
				// Too short, user must wait a little bit for the file to reload => delete existing one and use text file in resource
				System.IO.File.Delete(Application.persistentDataPath + "/appofdayios");
				getIconByFile();
				return;
			}
			for (int i =0; i<ios_aod.Length; i++) {
				if (ios_aod[i] != string.Empty) {
					string[] item = ios_aod[i].Split (";".ToCharArray ());
					if (item.Length == 5) {
						aodItemList.Add(new AppOfTheDayItem(item[3],item[0],item[1],item[2],int.Parse(item[4])));
						
					}
				}
			}
			if(aodItemList.Count == 0) {
				System.IO.File.Delete(Application.persistentDataPath + "/appofdayios");
				getIconByFile();
				return;
			}
		} else {
			TextAsset txt = (TextAsset)Resources.Load("appofdayios", typeof(TextAsset));
			string[] ios_aod = txt.text.Split ("\n".ToCharArray ());
			for (int i =0; i<ios_aod.Length; i++) {
				if (ios_aod[i] != string.Empty) {
					string[] item = ios_aod[i].Split (";".ToCharArray ());
					if (item.Length == 5) {
						aodItemList.Add(new AppOfTheDayItem(item[3],item[0],item[1],item[2],int.Parse(item[4])));

					}
				}
			}
		}
		string currentPackage = PluginScript.Instance.getPName();
		// Drops the running app itself from the candidates.
		aodItemList = aodItemList.FindAll(x => x.PackageName != currentPackage);
		// Cumulative ranges: weights 3 and 5 give [0,3] and [3,8].
		int lastWeightEnd = 0;
		for(int i = 0; i < aodItemList.Count; i++) {
			aodItemList[i].WeightStart = lastWeightEnd;
			lastWeightEnd += aodItemList[i].Weight;
			aodItemList[i].WeightEnd = lastWeightEnd;
		}
		AppOfTheDayItem selectedApp = null;
		// The roll falls in 1..lastWeightEnd and bounds are inclusive, so a roll of 3 matches the
		// first item because the first match wins.
		int randomNumberBetween1AndLastWeightEnd = UnityEngine.Random.Range(0, lastWeightEnd) + 1;
		for(int i = 0; i < aodItemList.Count; i++) {
			if(aodItemList[i].WeightStart <= randomNumberBetween1AndLastWeightEnd && aodItemList[i].WeightEnd >= randomNumberBetween1AndLastWeightEnd) {
				selectedApp = aodItemList[i];
				break;
			}
		}
		// Reached when no range matches, for example when all weights are 0: lastWeightEnd stays
		// 0, the roll is 1 and nothing spans it.
		if(selectedApp == null) {
			Debug.LogWarning("App Of The Day Empty with Weight Method !");
			selectedApp = aodItemList[UnityEngine.Random.Range(0, aodItemList.Count)];
		}
		url2click = "http://itunes.apple.com/app/id" + selectedApp.AppStoreID;
		StartCoroutine(loadAppOfTheDayIcon(selectedApp.Icon));
		StartCoroutine(loadAppListFromWeb());
	}

	/// <summary>
	/// Refreshes the cached list for a later call. The file is written only when the download has
	/// no error.
	/// </summary>
	private IEnumerator loadAppListFromWeb() {
		WWW www = new WWW ("http://api.renrivan.com/ios/appofdayios.txt");
		yield return www;
		if (www.error == null) {
			string txt = www.text;
			System.IO.File.WriteAllText(Application.persistentDataPath + "/appofdayios", txt);
		} 
	}

	/// <summary>
	/// Waits one second, then asks the native plugin again. After more than 20 attempts the counter
	/// resets and no request is sent.
	/// </summary>
	private IEnumerator askAppOfDayAgain()
	{
		yield return new WaitForSeconds (1);
		getTryCount++;

		if(getTryCount > 20) {
			getTryCount = 0;
		} else {
			AndroidPlugin.Zalrivia.sendAppOfTheDay();
		}
	}

	void OnEnable()
	{
		getTryCount = 0;
		AppOfTheDayReady ("NOAPPOFDAY");
	}

	public void Clicked()
	{
		// The literal text "null" is treated as no link.
		if(url2click != string.Empty && url2click != "null")
		{
			AndroidPlugin.Zalrivia.logAppOfDayClick(idAppOfDay);
			Application.OpenURL(url2click);
		}
		
	}	
	/// <summary>
	/// A cache hit decodes the stored bytes and notifies subscribers, but skips the target
	/// callback. A miss downloads, stores the raw bytes, notifies, then sends the callback message.
	/// </summary>
	IEnumerator loadAppOfTheDayIcon (string url) {
		string path = Application.persistentDataPath + "/imgcache/";
		if (!System.IO.Directory.Exists (path)) {
			System.IO.Directory.CreateDirectory(path);
		}
		path += Utils.ToHash(url);
		if (System.IO.File.Exists (path)) {
			byte[] bytes = System.IO.File.ReadAllBytes(path);
			Texture2D t = new Texture2D (2, 2, TextureFormat.ARGB32, false);
			t.LoadImage(bytes);
			onloaded(t);
			texture = t;
		} else {
			WWW www = new WWW(url);
			yield return www;
			if(www.error == null)
			if (www.texture != null) {
				System.IO.File.WriteAllBytes (path, www.bytes);
				onloaded(www.texture);
				texture = www.texture;
				if(target != null && !String.IsNullOrEmpty(callback))
				{
					target.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
