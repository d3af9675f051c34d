using UnityEngine;

/// <summary>
/// Makes this object follow target at a fixed offset every frame; target must not be null.
/// </summary>
public class PointConstraint : MonoBehaviour {

	public Transform target;
	public Vector3 offset = Vector3.zero;
	
	// Update is called once per frame
	void Update () {
		transform.position = target.position + offset;
	}
}
