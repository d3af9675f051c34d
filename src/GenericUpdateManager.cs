using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent component, created the first time it is used, that calls Update and FixedUpdate of
/// every registered IUpdatable.
/// </summary>
public class GenericUpdateManager : MonoBehaviour {

	#region private
	private static GenericUpdateManager instance;
	private List<IUpdatable> updatables = new List<IUpdatable>();
	#endregion

	private static GenericUpdateManager GetInstance(){
		if(instance == null){
			GameObject singleton = new GameObject("GenericUpdateManager");
			instance = singleton.AddComponent<GenericUpdateManager>();
		}

		return instance;
	}

	public static void Add(IUpdatable updatable){
		GenericUpdateManager manager = GetInstance();

		if(!manager.updatables.Contains(updatable)){
			manager.updatables.Add(updatable);
		}
	}

	public static void Remove(IUpdatable updatable){
		if(instance != null){
			instance.updatables.Remove(updatable);
		}
	}

	void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	// Loops over a copy, and skips what was removed meanwhile, so updatables may come and go during
	// the loop.
	void Update(){
		foreach(IUpdatable updatable in updatables.ToArray()){
			if(updatables.Contains(updatable)){
				updatable.Update();
			}
		}
	}

	void FixedUpdate(){
		foreach(IUpdatable updatable in updatables.ToArray()){
			if(updatables.Contains(updatable)){
				updatable.FixedUpdate();
			}
		}
	}
}
