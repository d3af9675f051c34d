/*
 * Global access point to the snowball projectile, snowball particle and audio source pools,
 * exposed as Instance from Awake.
 */
using UnityEngine;

public class ObjectPoolManager : MonoBehaviour
{
	public static ObjectPoolManager Instance;
	
	public ObjectPool SnowballProjectilePool;
	public ObjectPool SnowballParticleSystemPool;
	public ObjectPool AudioSourcePool;
	
	
	void Awake()
	{
		Instance = this;
	}
}
