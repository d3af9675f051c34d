using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthMeterController : MonoBehaviour 
{
	AbstractPlayerContainer localPlayer;
	float lastHealth;
	
	public List<GameObject> gameObjects = new List<GameObject>();
	

	// Use this for initialization
	void Start () 
	{
		localPlayer = GameManager.Instance.localPlayerContainer;
		lastHealth = localPlayer.health;
		SetActiveGameObject();
	}
	
	/// <summary>
	/// A drop in health updates the meter and plays a sound; a rise, as health is restored before a
	/// level, updates the meter only.
	/// </summary>
	void FixedUpdate () 
	{
		if(lastHealth != localPlayer.health)
		{	
			if(lastHealth > localPlayer.health)
			{
				lastHealth = localPlayer.health;
				SetActiveGameObject();
				
				// Health still above zero plays the near-death clip on every hit; zero or below
				// plays the death clip.
				if(localPlayer.health > 0)
					AudioManager.PlayClipAtPosition(localPlayer.soundNearDeath, gameObject.transform.position);
				else
					AudioManager.PlayClipAtPosition(localPlayer.soundDeath, gameObject.transform.position);	
			}
			else
			{
				lastHealth = localPlayer.health;
				SetActiveGameObject();
			}
		}	
	}
	
	/// <summary>
	/// Health is truncated to an index, so 2.7 shows entry 2; a health at or beyond the list size,
	/// or negative, leaves every entry hidden. Null entries are skipped.
	/// </summary>
	private void SetActiveGameObject()
	{
		int health = (int)localPlayer.health;
			
		for (int i = 0; i < gameObjects.Count; i++) {
			
			GameObject go = gameObjects[i];
			
			if(go != null)
			{
				if(i == health)
					go.SetActive(true);
				else
					go.SetActive(false);	
			}
		}
	}	
}
