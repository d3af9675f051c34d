using UnityEngine;

/// <summary>
/// Pooled projectile: it resets when enabled, reports a hit, plays its impact effect and returns to
/// the pool on collision or when it times out.
/// </summary>
public class ProjectileController : MonoBehaviour {
	
	private GameObject _sender;
	
	public float lifeSpan = 2f; //How long will this projectile stay alive?
	
	public GameObject sender{
		get{return _sender;}	
	}
	
	void OnEnable(){

		// Reset velocity, in case this instance was used before
		Rigidbody body = GetComponent<Rigidbody>();
		// The pooled body may still carry motion from its last use.
		body.velocity = body.angularVelocity = Vector3.zero;
		body.detectCollisions = true;
			
		// With the default of 2, an unhit projectile goes back to the pool after 2 seconds.
		Invoke("Deactivate", lifeSpan);
	}
	
	void OnDisable(){
		
		// Stops a pending timeout from firing once the instance has been reused.
		CancelInvoke();

		_sender = null;
	}
	
	/// <summary>
	/// Called when the projectile has exceeded its lifespan or has impacted something 
	/// </summary>
	void Deactivate(){
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Called when the projectile hits a collider.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		
		// Only these two tags count as hits; everything else just plays the impact.
		if(collision.collider.tag == "Character" || collision.collider.tag == "SignpostCollider"){
			//If a player's main collider is hit...Or a Dummy
			ProjectileManager.RegisterHit(_sender, collision.collider.gameObject);	
		}
		
		// Uses only the first contact for the effect position.
		ContactPoint contact = collision.contacts[0];
		
		//Instantiate and orient the explosion prefab
		ProjectileParticleSystemController.Create(contact.point, transform.rotation);
			
		AudioManager.PlayClipAtPosition("Thud_001", contact.point);
		
		// Deactivating also cancels the lifespan timer through OnDisable.
		Deactivate();
	}
	
	/// <summary>
	/// Returns null when the pool has no free object or the object lacks this component.
	/// </summary>
	public static ProjectileController Create(GameObject sender, Transform spawnPoint, Vector3 launchVector, Collider ignoreCollider)
	{
		GameObject projectile = ObjectPoolManager.Instance.SnowballProjectilePool.GetObject();
		
		if (projectile == null) {
			return null;
		}
		
		ProjectileController controller = projectile.GetComponent<ProjectileController>();
		
		if (controller == null) {
			return null;
		}
		
		controller.transform.position = spawnPoint.position;
		controller.transform.rotation = spawnPoint.rotation;
		
		// Sender is set before activation so OnEnable does not see stale data; OnDisable clears it
		// again.
		controller._sender = sender;
		
		// Activation runs OnEnable, which zeroes velocity, so force must be added after this line.
		controller.gameObject.SetActive(true);
		Rigidbody rigidBody = controller.GetComponent<Rigidbody>();
		rigidBody.AddForce(launchVector);
		
		//Add some random spin, to make the projectile look more interesting...
		Vector3 torque = Vector3.zero;
		// The int overload of Random.Range excludes the upper bound, so each axis gets a value
		// from -200 to 199.
		torque.x = Random.Range(-200, 200);
		torque.y = Random.Range (-200, 200);
		torque.z = Random.Range(-200, 200);
		rigidBody.AddTorque(torque);
		
		if (ignoreCollider != null && ignoreCollider.enabled) {
			Collider controllerCollider = controller.GetComponent<Collider>(); //Collider to disable collision with firearm and owner
			if (controllerCollider != null && controllerCollider.enabled) {
				
				//So that the projectile does not collide with the firearm or its owner...
				Physics.IgnoreCollision(controllerCollider, ignoreCollider);
			}
		}
	
		// A throw is reported only after a projectile has actually launched.
		ProjectileManager.RegisterSent(sender);
		
		return controller;
	}
}
