/*
 * Turns stored player-preference values into achievement submissions. Each observer reads one
 * stored value (an int, an array cell, a 2D array cell or a bool). Its onchange turns that value
 * into steps, fires onComplete once when the maximum is reached, and queues a submit action in
 * place of its previous one. Start hooks every observer to its preference's change events and
 * pushes the current values once. LateUpdate runs the queued actions together, at most every five
 * seconds, and only after CollectionEventManager has reported an achievements sync.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using Metrics;
[ExecuteInEditMode]
public class AchievmentPlayerPref : MonoBehaviour {

	public bool debug = false;
	static AchievmentPlayerPref instance;

	public GameObject defaultObservable;


	/// <summary>
	/// Base for all observers: subclasses supply getval to read the watched value, and route their
	/// change events into onchange(int).
	/// </summary>
	public abstract class ObservableRoot {
		[achievment]
		public string achievment;
		public int maximum = 1;
		public int step = 1;
		public bool incremental = false;

		public bool debug = false;
		/// <summary>
		/// The last action this observer queued. Each change removes it before queuing a new one,
		/// so at most one submit per observer waits in the shared queue.
		/// </summary>
		private System.Action exTask;
		public event System.Action onComplete; 
		public abstract int getval();
		public void autocomplete(){
			if(incremental && maximum == 0){
				maximum = PluginScript.Instance.GetAchievment(achievment).maximum;
			}
		}
		public void onchange(int v){
			// Integer division into whole steps: with step 10, a stored value of 35 gives 3.
			int val = v/step;
			if(debug && AchievmentPlayerPref.shared.debug)
				Debug.Log (achievment + " nouvelle valeur : " + val);
			if(val >= maximum && !incremental)
			{
				if(debug && AchievmentPlayerPref.shared.debug)
					Debug.Log ("SCHEDULE : Envoie de l'achievment non incrémental : " + achievment + " => " + val);
				if(onComplete != null)
				{
					// Cleared after firing, so listeners hear completion only once even though
					// values keep changing.
					onComplete();
					onComplete = null;
				}
				
				// Without this removal, every change before the next flush would queue another
				// submit for the same achievement.
				AchievmentPlayerPref.shared.unSchedule(exTask);
				exTask = delegate {
					if(debug  && AchievmentPlayerPref.shared.debug){
						Debug.Log("Envoie de l'achievment non incrémental : " + achievment + " => " + val);
					}
					PluginScript.Instance.submitAchievement(achievment);	
				};
				AchievmentPlayerPref.shared.schedule(exTask);
			}
			else if(incremental)
			{
				if(val >= maximum && onComplete != null){
					onComplete();
					onComplete = null;
				}
				if(debug && AchievmentPlayerPref.shared.debug)Debug.Log ("on veut probablement envoyer un achievment : " + achievment + " => " + val);
				AchievmentPlayerPref.shared.unSchedule(exTask);
				exTask = delegate {
					// Sends only the part not yet known as synced, capped at maximum. Synced 2,
					// maximum 5, val 4 sends 2 and records 4; val 7 sends 3 and records 5. Keys
					// missing from achievments_step send nothing.
					if(CollectionEventManager.achievments_step.ContainsKey(achievment))
					{
						if(debug && AchievmentPlayerPref.shared.debug)
							Debug.Log ("on teste un achievment : " + achievment + " => " + val + " (synchronised value : " + CollectionEventManager.achievments_step[achievment] + " max=" + maximum + ") ");
						if(CollectionEventManager.achievments_step[achievment] < Mathf.Min (maximum, val)) {
							if(debug && AchievmentPlayerPref.shared.debug)
								Debug.Log ("on envoie un achievment : " + achievment + " => " + val + " (synchronised value : " + CollectionEventManager.achievments_step[achievment] + " max=" + maximum + ") ");
							PluginScript.Instance.submitAchievementIncrement(achievment,Mathf.Max (0,Mathf.Min (maximum,val)-CollectionEventManager.achievments_step[achievment]));
							CollectionEventManager.achievments_step[achievment] = Mathf.Min (maximum,val);
						}
					}
				};
				AchievmentPlayerPref.shared.schedule(exTask);
			}
		}
	}
	[System.Serializable]
	public class ObservableInt : ObservableRoot
	{
		public ScriptFieldIntObservable preference;
		public override int getval ()
		{
			return preference.f.Get();	
		}
	}
	[System.Serializable]
	public class ObservableArrayInt : ObservableRoot
	{
		public ScriptFieldPlayerPreferenceArrayInt preference;
		public int index;
		public void onchange(int index,int v)
		{
			// Change events fire for every cell, so only the configured cell passes through.
			if(this.index != index) return;
			onchange (v);	
		}
		public override int getval ()
		{
			return preference.f [index];
		}
	}
	[System.Serializable]
	public class ObservableArray2DInt : ObservableRoot
	{
		public ScriptFieldPlayerPreferenceArray2DInt preference;
		public int index1;
		public int index2;
		public void onchange(int index1,int index2,int v)
		{
			if(this.index1 != index1 || this.index2 != index2) return;
			onchange (v);	
		}
		public override int getval ()
		{
			return preference.f [index1,index2];
		}
	}
	[System.Serializable]
	public class ObservableBool : ObservableRoot
	{
		public ScriptFieldPlayerPreferenceBool preference;
		public override int getval ()
		{
			return preference.f.val?1:0;
		}
		public void onchange(bool b){
			onchange (b?1:0);
		}
	}
	
	public List<ObservableInt> observers;
	public List<ObservableArrayInt> observersArrayInt;
	public List<ObservableArray2DInt> observersArray2DInt;
	public List<ObservableBool> observersBool;

	/// <summary>
	/// Yields the four lists in a fixed order and skips any that are null.
	/// </summary>
	public IEnumerable<ObservableRoot> observables(){
		if(observers != null) foreach(ObservableInt o in observers){
			yield return o;
		}
		if(observersArrayInt != null) foreach(ObservableArrayInt o in observersArrayInt){
			yield return o;
		}
		if(observersArray2DInt != null) foreach(ObservableArray2DInt o in observersArray2DInt){
			yield return o;
		}
		if(observersBool != null) foreach(ObservableBool o in observersBool){
			yield return o;
		}
	}
	
	public static AchievmentPlayerPref shared
	{
		get {
			// Lazy lookup, so shared works before this object's Awake has run.
			if(instance == null)
				instance = FindObjectOfType<AchievmentPlayerPref>();
			return instance;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		// The class also runs in edit mode, where duplicate removal and persistence must not
		// happen.
		if(Application.isPlaying)
		{
			if(instance != null && instance != this){
				Destroy(this);
				Destroy(gameObject);
				return;
			}
			// DontDestroyOnLoad only applies to root objects, so a parented instance is left to
			// its scene.
			if(!transform.parent){
				DontDestroyOnLoad(this);
			}
			instance = this;
		}
	}
	bool synchronised = false;
	void onSync(){
		synchronised = true;
	}

	/// <summary>
	/// Starts with an empty delegate so the flush in LateUpdate never invokes null.
	/// </summary>
	event System.Action toSchedule = delegate {};
	void Start(){
		CollectionEventManager.onAchievmentsSync += onSync;
		#region Amazon
		if (AndroidPlugin.Core.IsAmazon())
		{
			return;
		}
		#endregion
		foreach(ObservableInt a in observers){
			// Only this list gets a null check. The other three lists assume their preference
			// field is set.
			if(a.preference.f == null){
				Debug.Log ("achievment " + a.achievment + " has a bad configuration");
				continue;
			}
			a.preference.f.addObserver(a.onchange);
		}
		foreach(ObservableArrayInt b in observersArrayInt){
			b.preference.f.onchange += b.onchange;
		}
		foreach(ObservableArray2DInt c in observersArray2DInt){
			c.preference.f.onchange += c.onchange;
		}
		foreach(ObservableBool d in observersBool){
			d.preference.f.onchange += d.onchange;
		}
		if(Application.isPlaying){
			// Initial push, so targets already met before this session still get queued.
			foreach(ObservableRoot o in observables()){
				o.onchange(o.getval());
			}
			
		}
	}

	void schedule(System.Action a){
		toSchedule += a;
	}

	void unSchedule(System.Action a){
		toSchedule -= a;
	}

	public ObservableRoot getAchiev (string achiev) {
		foreach(ObservableRoot o in observables ()) {
			if(o.achievment == achiev) {
				return o;
			}
		}
		return null;
	}

	float lastcheck = 0;
	bool signedin = false;
	void LateUpdate(){
		// Throttles the flush and the sign-in check to one pass every five seconds of game time.
		if(Time.time - lastcheck < 5)return;
		lastcheck = Time.time;
		#region Amazon
		if (AndroidPlugin.Core.IsAmazon())
		{
			return;
		}
		#endregion
		if(synchronised){
			// Runs every queued submit, then resets to an empty delegate so each runs once.
			toSchedule();
			toSchedule = delegate {};
		}

		bool newSignIn = AndroidPlugin.GameServices.isSignedIn();
		// Loads achievements only on the switch to signed in. signedin is never set back to false
		// here.
		if(newSignIn && !signedin){
			signedin = newSignIn;
			if(newSignIn){
				AndroidPlugin.GameServices.Achievements.load ();
			}
		}
	}

}
