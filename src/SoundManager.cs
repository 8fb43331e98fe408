/*
 * Singleton that plays one-shot effects on a single AudioSource and pooled positional sounds
 * through Spawner. It also fades two music sources in FixedUpdate. A clip is chosen by casting a
 * SoundType to an index into listSound. Both play paths return early when GlobalVars sound is off
 * or noSound is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	
	#region Constructor / Singleton
	
	public List<AudioClip> listSound;
	
	
	private static SoundManager instance;
	
	private SoundManager() {}
	
	public static SoundManager Instance {
		get {
			return instance;
		}
	}
	
		
	public AudioSource[] listAudio = new AudioSource[2];
	public bool noSound;
	public AudioSource effect;
	public GameObject pf3DAudio;
	
	private void Awake() {
		// A duplicate removes itself and its object, so the first instance, kept across scene
		// loads, stays the only one.
		if (instance != null && instance != this) {
			Destroy(this);
			Destroy(gameObject);
			return;
		} else {
			instance = this;
		}
				
		DontDestroyOnLoad(instance);

		// Needs at least three active child AudioSources in hierarchy order: the first two form
		// the music pair and the third is the effect source. Fewer than three throws.
		AudioSource[] las =GetComponentsInChildren<AudioSource>(false);
		listAudio[0]=las[0];
		listAudio[1]=las[1];
		effect = las[2];		
	
		// A spatialBlend of 0 makes every child source play as 2D.
		foreach(AudioSource audio in GetComponentsInChildren<AudioSource>()){
			audio.spatialBlend=0;
		}
	}
	
	#endregion
	
	void Start () {
		// Registers the prefab with the pool so Spawner.Instantiate can serve it; unregistered
		// prefabs make Spawner log an error and return null.
		Spawner.InitPrefab(pf3DAudio);

	}
	
	/// <summary>
	/// The pause, resume, stop and query methods act only on sounds in this list, returning null or
	/// false for any other.
	/// </summary>
	public List<Audio3DSound> list3DAudio = new List<Audio3DSound>();
	
	

	
	public bool isPlaying() {
		return effect.isPlaying;
	}	
	
	public Audio3DSound play3DSound (SoundType clip)  {
		return play3DSound(clip, Vector3.zero, null,null);
	}
	
	public Audio3DSound play3DSound (SoundType clip, GameObject target, string callback) {
		return play3DSound(clip, Vector3.zero, target,callback);
	}
	
	public Audio3DSound play3DSound (SoundType clip, Vector3 pos, GameObject target, string callback) {
		if (!GlobalVars.Instance.soundActivate || noSound) return null;

		GameObject go = Spawner.Instantiate(pf3DAudio,pos);
		
		Audio3DSound aud = go.GetComponent<Audio3DSound>();
		
		// The target and callback travel with the sound, which messages the target when it
		// finishes.
		aud.playSound(listSound[(int)clip],target,callback);
		list3DAudio.Add(aud);
		
		return aud;
	}
	
	public void stop3DSound(Audio3DSound sound){
		if(list3DAudio.Contains(sound)){
			sound.stop();
			remove3DSound(sound);
		}
	}

	public Audio3DSound pause3DSound(Audio3DSound sound){
		if(list3DAudio.Contains(sound)){
			sound.pause();
			return sound;
		}
		return null;
	}
	
	public Audio3DSound resume3DSound(Audio3DSound sound){
		if(list3DAudio.Contains(sound)){
			sound.resume();
			return sound;
		}
		return null;
	}
	
	public bool isPlaying3DSound(Audio3DSound sound){
		if(list3DAudio.Contains(sound)){
			return sound.isPlaying;
		}
		return false;
	}	
	
	public void remove3DSound(Audio3DSound audio3D){
		list3DAudio.Remove(audio3D);
	}
	
	public void playSound(SoundType clip ) {
		if (!GlobalVars.Instance.soundActivate || noSound) return;
	
		effect.clip=listSound[(int)clip];
		effect.Play();
	
	}
	
	bool fade2Music, fadeStop, fadePlay;
	float timeCur, timeFade;
	
	/// <summary>
	/// Each active fade adds the fixed step to the shared timeCur and clamps its ratio once past
	/// timeFade. With timeFade 2 and timeCur 0.5, a crossfade sets source 0 to 0.75 and source 1 to
	/// 0.25.
	/// </summary>
	public void FixedUpdate() {
		
		float amount;
	
		if (fade2Music) {
			timeCur +=Time.fixedDeltaTime;
			if (timeCur>timeFade) {
				amount = 1f;
			} else {
				amount = (timeCur/timeFade);
			}
			
			listAudio[0].volume = 1f-amount;
			listAudio[1].volume = amount;
			
			// On completion the old track stops and the two entries swap, so listAudio[0] holds
			// the track that faded in.
			if(amount == 1f){
				listAudio[0].Stop();
				
				
				AudioSource temp=listAudio[0];
				listAudio[0]=listAudio[1];					
				listAudio[1]=temp;						
				fade2Music=false;
			}

		}
		
		// fadeStop fades listAudio[0] down to 0 and stops it; fadePlay below fades the same source
		// up to 1.
		if(fadeStop){
			timeCur +=Time.fixedDeltaTime;
			if (timeCur>timeFade) {
				amount = 0f;
			} else {
				amount = 1f -(timeCur/timeFade);
			}

			listAudio[0].volume = amount;
			
			if(amount == 0f){
				listAudio[0].Stop();
				fadeStop=false;
			}			
		}
		
		if(fadePlay){
			timeCur +=Time.fixedDeltaTime;
			if (timeCur>timeFade) {
				amount = 1f;
			} else {
				amount = (timeCur/timeFade);
			}
			listAudio[0].volume = amount;
			if(amount == 1f){
				fadePlay=false;
			}
		}		
					
	
	
	}

}
