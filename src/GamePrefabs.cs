/*
 * Scene component that exposes its assigned prefabs through static getters. Start stores the
 * instance, so a getter called before Start runs dereferences null.
 */
using UnityEngine;
public class GamePrefabs : MonoBehaviour {

	static GamePrefabs _instance;
	public AbstractPlayerContainer _PlayerContainerPrefab;
	public ParticleSystem _SnowballParticleSystem;	

	// Use this for initialization
	void Start () 
	{
		_instance = this;
	}

	public static AbstractPlayerContainer PlayerContainerPrefab 
	{
		get {return _instance._PlayerContainerPrefab;}
	}
	
	public static ParticleSystem SnowballParticleSystem
	{
		get {return _instance._SnowballParticleSystem;}
	}

}
