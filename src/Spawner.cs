/*
 * Object pool keyed by prefab name. Each registered prefab gets a queue of inactive copies
 * parented under a "Default Spawner" object, created on first use and kept across scenes.
 * Instantiate takes a copy from the queue, unparents it and activates it; Destroy deactivates it
 * and queues it again. listPrefab and queue are parallel lists, so entry i of one belongs to entry
 * i of the other and every add or remove touches both. A prefab must be registered with InitPrefab
 * before it can be spawned or returned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




public class Spawner : MonoBehaviour {
    #region singleton

    private static Spawner instance;

	/// <summary>
	/// Number of copies made when no count is given, and the size of each refill when a queue runs
	/// dry.
	/// </summary>
	private int preloadMin = 15;
	private List< Queue <GameObject>> queue = new List<Queue <GameObject>>();
	private List<GameObject> listPrefab = new List<GameObject>();


	private static Spawner Instance {
		get {
			if (instance == null) {
				GameObject go = new GameObject("Default Spawner");
				instance = (Spawner)go.AddComponent(typeof(Spawner));
                DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}

    #endregion
	
	public static bool isInitPrefab(GameObject prefab) {
		return Instance.isInitPrefab2(prefab);
	}

	public static void InitPrefab(GameObject prefab) {
		Instance.initPrefab2(prefab);
	}

	public static void InitPrefab(GameObject prefab, int nb) {
		Instance.initPrefab2(prefab,nb);
	}
	
	public void initPrefab2(GameObject prefab){
		initPrefab2(prefab, preloadMin);
	}
	
	public bool isInitPrefab2(GameObject prefab) {
		// Matching is by name, so two different prefabs with the same name count as one.
		return listPrefab.Find(a=>a.name==prefab.name) != null;
	}
	
	/// <summary>
	/// A second registration of the same name only logs a warning and keeps the existing queue. An
	/// nb of 0 registers an empty queue that is filled on first use.
	/// </summary>
	public void initPrefab2(GameObject prefab, int nb) {
		int i = 0;
		for(i=0;i<listPrefab.Count;i++){			
			if(listPrefab[i].name==prefab.name){
				Debug.LogWarning("Prefab deja initialisé");
				return;
			}
		}

		queue.Add(new Queue<GameObject>());
	
		for(int j=0;j<nb;j++){
			GameObject go = Object.Instantiate(prefab) as GameObject;
	 		// Copies keep the prefab's exact name, without "(Clone)", so destroy2 can find their
	 		// queue by name.
	 		go.name=prefab.name;
			go.SetActiveRecursively(false);
			go.transform.parent=transform;
			queue[queue.Count-1].Enqueue(go); 
		}
		
		listPrefab.Add(prefab);
	}
	
	public static void DestroyPrefab(GameObject prefab) {
		Instance.destroyPrefab2(prefab);
	}
	
	/// <summary>
	/// Only the idle copies in the queue are destroyed. Copies currently handed out stay in the
	/// scene, and returning them later logs an error.
	/// </summary>
	public void  destroyPrefab2(GameObject prefab) {
		int i = 0;
		for(i=0;i<listPrefab.Count;i++){
			if(listPrefab[i].name==prefab.name)
				break;
		}
		if(i>=listPrefab.Count) {
			Debug.LogError("Prefab inexistant");
			return;
		}
		
		foreach(Object go in queue[i]){
			Destroy(go);
		}

		listPrefab.RemoveAt(i);
	 	queue.RemoveAt(i);
	
	}
	
	public static void DestroyAllPrefab() {
		Instance.destroyAllPrefab2();
	}
	
	public void  destroyAllPrefab2() {

		foreach(Queue<GameObject> q in queue){
			foreach(Object go in q){
				Destroy(go);
			}
		}
		
		queue.Clear();
		listPrefab.Clear();
		
	}
	
	public static GameObject Instantiate(GameObject prefab, Vector3 pos, Quaternion rot) {
		return Instance.instantiate2(prefab,pos,rot);
	}
	
	public static GameObject Instantiate(GameObject prefab, Vector3 pos) {
		return Instance.instantiate2(prefab,pos,Quaternion.identity);
	}
	
	public static GameObject Instantiate(GameObject prefab) {
		return Instance.instantiate2(prefab,Vector3.zero,Quaternion.identity);
	}
	
	public GameObject  instantiate2(GameObject prefab, Vector3 pos, Quaternion rot) {
		int i = 0;
		for(i=0;i<listPrefab.Count;i++){
			if(listPrefab[i].name==prefab.name)
				break;
		}
		
		if(i>=listPrefab.Count) {
		   Debug.LogError("Prefab inexistant");
			return null;
		}
		
		// An empty queue grows by preloadMin copies at once, e.g. 15, not one.
		if( queue[i].Count== 0) {
			for(int j=0;j<preloadMin;j++){
				GameObject go = Object.Instantiate(prefab) as GameObject;
				go.name=prefab.name;
				go.SetActiveRecursively(false);
				go.transform.parent=transform;
				queue[i].Enqueue(go); 
			}
		}
		
		GameObject go2 =  queue[i].Dequeue();
		
		// Unparenting first makes pos and rot world-space values.
		go2.transform.parent=null;
		go2.SetActiveRecursively(true);
		go2.transform.position=pos;
		go2.transform.rotation=rot;
	
		return go2;
	}
	
	public static void Destroy(GameObject obj) {
		Instance.destroy2(obj);
	}
	
	/// <summary>
	/// The queue is found from the object's name, so a renamed object or one not made by the pool
	/// logs an error and stays active.
	/// </summary>
	public void  destroy2(GameObject obj) {
		int i = 0;
		for(i=0;i<listPrefab.Count;i++){
			if(listPrefab[i].name==obj.name)
				break;
		}
		if(i>=listPrefab.Count) {
			Debug.LogError("Prefab inexistant");
			return;
		}
		
		obj.SetActiveRecursively(false);
		queue[i].Enqueue(obj);
		// Reparenting under the spawner keeps idle copies under the persistent root, so they
		// survive scene loads too.
		obj.transform.parent=transform;
			
	}
	
}
