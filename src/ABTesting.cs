using UnityEngine;

public class ABTesting : MonoBehaviour {

	public int ngroups;
	public int[] repartitions;
	
	private int group_ = -1;
	/// <summary>
	/// -1, which no group takes, stands for "not yet drawn": a drawn group (0 too) is kept.
	/// </summary>
	public int group {
		get{
			if(group_ == -1){
				group_ = PlayerPrefs.GetInt ("abtesting_group", -1);
				if(group_ == -1){
					int nparts = 0;
					foreach(int p in repartitions){
						nparts += p;
					}
					// Weighted pick: repartitions {1,3} give nparts=4, where rand 0 selects group
					// 0 and rand 1..3 select group 1.
					int rand = Random.Range(0,nparts);
					for(int i = 0 ; i < ngroups ; i++){
						if(rand < repartitions[i]){
							group_ = i;
							break;
						}else{
							rand -= repartitions[i];
						}
					}
					PlayerPrefs.SetInt("abtesting_group",group_);
					PlayerPrefs.Save();
				}
			}
			return group_;
		}
	}


	public string version;


	void Awake () {
		PluginScript.Instance.track("ABTesting/group"+group+"/version"+version);
	}

}
