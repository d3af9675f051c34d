/*
 * Destroys its GameObject once the attached particle system is no longer alive; without a
 * ParticleSystem it does nothing.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour {
	private ParticleSystem ps;
	
	public void Start()	{
		ps = GetComponent<ParticleSystem>();
	}
	
	public void Update() {
		if(ps) {
			if(!ps.IsAlive()) {
				Destroy(gameObject);
			}
		}
	}
}
