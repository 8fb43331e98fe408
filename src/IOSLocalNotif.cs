/*
 * Rebuilds scheduled alerts through AndroidPlugin.Alerts on Awake and on every pause change. Each
 * alert uses one of four translated messages with the app name put in for %1s.
 */
using UnityEngine;


public class IOSLocalNotif : MonoBehaviour {

	void OnApplicationPause(bool pauseStatus) {
		createNotifs();
	}
	
	
    // Use this for initialization
    void Awake()
    {
        createNotifs();
    }	
	
	
	
	public void createNotifs(){
		
		
		string appName=BaseTextManager.GetText("app_name");
		string[] notif={
			BaseTextManager.GetText("res_notif_1").Replace("%1s",appName),
			BaseTextManager.GetText("res_notif_2").Replace("%1s",appName),
			BaseTextManager.GetText("res_notif_3").Replace("%1s",appName),
			BaseTextManager.GetText("res_notif_4").Replace("%1s",appName)
			
		}; 
		AndroidPlugin.Alerts.clear();
		
		// Seven alerts cycle through the four messages (i % 4). Each offset is day × 82,800,000
		// ms, which is 23 hours per day, so day 3 fires 69 hours from now.
		int[] days = new int[] {1,3,7,14,21,28,35}; 
		for(int i=0; i<days.Length; i++){
			int day=days[i];
			string mesg=notif[i%notif.Length];
			AndroidPlugin.Alerts.add(AndroidPlugin.Alerts.currentTimeMillis()+((long)day)*82800000,appName, mesg, "Notif/"+day+"j");
			
		}	
		
	}
	
	
}
