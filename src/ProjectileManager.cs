using UnityEngine;

/// <summary>
/// Static hub that raises throw and hit events and creates a persistent instance the first time it
/// is used.
/// </summary>
public class ProjectileManager : MonoBehaviour {
	
	#region public
	//Event handler for when a projectile is sent out
	public delegate void ProjectileSent(GameObject sender);
	public static event ProjectileSent OnProjectileSent; //This event is raised when a projectile is spawned
		
	//Event handler for when a projectile hits something
	public delegate void ProjectileHit(GameObject sender, GameObject collided);
	public static event ProjectileHit OnProjectileHit; //This event is raised when a projectile hits something
	#endregion
	
	#region private
	
	private static ProjectileManager instance;
	#endregion
	
	
	/// <summary>
	/// Lazy singleton, created on the first registration call.
	/// </summary>
	private static ProjectileManager GetInstance(){
		if(instance == null){
			
			GameObject singleton = new GameObject ();
			instance = singleton.AddComponent<ProjectileManager>();
			singleton.name = "ProjectileManager";
		}
		
		return instance;
	}
	
	public static void RegisterSent(GameObject sender){
		
		GetInstance();
		
		// With no subscribers the event is null, so raising it unchecked would throw.
		if(OnProjectileSent != null){
			
			//Raise an event that projectile has been fired
			OnProjectileSent(sender);
		}
	}
	
	public static void RegisterHit(GameObject sender, GameObject collided){
		
		GetInstance();
		
		if(OnProjectileHit != null){
			
			//Raise an event that the projectile hit something
			OnProjectileHit(sender, collided);
		}
	}
	
	void Awake(){
		DontDestroyOnLoad(gameObject);
	}
	
	public static ProjectileController CreateProjectile(GameObject sender, Transform spawnPoint, Vector3 launchVector, Collider ignoreCollider)
	{
		return ProjectileController.Create(sender, spawnPoint, launchVector, ignoreCollider);
	}
}
