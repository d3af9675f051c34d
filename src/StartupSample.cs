using UnityEngine;
using System.Collections;

/// <summary>
/// Loads one scene after a delay; the delay and the scene name are set in the Inspector.
/// </summary>
public class StartupSample : MonoBehaviour
{
	//Delay before loading, and name of the scene to load after the delay
	public float delayBeforeLoad;
	public string sceneToLoad = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DelayedSceneLoad());
	}
	
	IEnumerator DelayedSceneLoad(){
	
		// Waits one frame before the delay timer starts.
		yield return 0;
		yield return new WaitForSeconds(delayBeforeLoad);
		
		Debug.Log("[LoadLevel] " + sceneToLoad + " Time: " + Time.time);
		
		// Uses real time, so the logged load duration is not affected by timeScale.
		float startTime = Time.realtimeSinceStartup;

		AsyncOperation async = Application.LoadLevelAsync(sceneToLoad);
		yield return async;

		Debug.Log("[SceneLoad] Completed: " + (Time.realtimeSinceStartup - startTime).ToString("F2") + " sec(s)");
	}
}
