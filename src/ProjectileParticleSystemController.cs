using UnityEngine;

/// <summary>
/// A snowball's impact: taken from the pool, placed and started; CFX_AutoDestructShuriken
/// (OnlyDeactivate) hands it back to the pool when its particles end.
/// </summary>
public class ProjectileParticleSystemController : MonoBehaviour {
	
	/// <summary>
	/// Returns null when the pool has no free object or the object lacks this component.
	/// </summary>
	public static ProjectileParticleSystemController Create(Vector3 position, Quaternion rotation)
	{
		GameObject particles = ObjectPoolManager.Instance.SnowballParticleSystemPool.GetObject();
		
		if (particles == null) {
			return null;
		}
		
		particles.transform.position = position;
		particles.transform.rotation = rotation;
		particles.SetActive(true);
		
		return particles.GetComponent<ProjectileParticleSystemController>();
	}
}
