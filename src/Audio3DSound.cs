/*
 * Plays one clip on the attached AudioSource. When playback ends by itself, it returns its object
 * to the Spawner pool and sends the callback name to an optional target.
 */
using UnityEngine;

public class Audio3DSound : MonoBehaviour {
	
	public bool isPlaying;
	public GameObject target;
	public string callback;

	void Start() {
	}

	public void playSound(AudioClip clip, GameObject ta, string call){
		target = ta;
		callback = call;
		
		GetComponent<AudioSource>().clip =clip;
		GetComponent<AudioSource>().Play();
		isPlaying = true;
	}

	public void stop(){
		GetComponent<AudioSource>().Stop();
		isPlaying = false;
	}
	
	public void pause(){
		GetComponent<AudioSource>().Pause();
		isPlaying = false;
	}

	public void resume(){
		GetComponent<AudioSource>().Play();
		isPlaying = true;
	}
	
	void Update () {
	
		// isPlaying is cleared by stop and pause, so this branch runs only when a clip that was
		// meant to be playing has reached its end.
		if(isPlaying&&!GetComponent<AudioSource>().isPlaying){
			Spawner.Destroy(gameObject);
			
			if(target!=null && !string.IsNullOrEmpty(callback))  {  
				target.SendMessage(callback,SendMessageOptions.DontRequireReceiver);  
			}  
		}
			
	
	}
}
