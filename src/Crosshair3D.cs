using UnityEngine;

/// <summary>
/// The point the head looks at: the menus ask it what is looked at, and it moves there. texture and
/// textureSize are for drawing it.
/// </summary>
public class Crosshair3D : MonoBehaviour {
	public OVRCameraRig cameraController;
	public Texture texture;
	public Vector2 textureSize;

	private Transform head;

	public void Init() {
		if (cameraController != null) {
			head = cameraController.centerEyeAnchor;
		}
	}

	/// <summary>
	/// Casts a ray from the head along its forward; the collider is null when nothing is hit.
	/// </summary>
	public RaycastHit GetRaycastHit() {
		RaycastHit hit = new RaycastHit();

		if (head != null && Physics.Raycast(head.position, head.forward, out hit)) {
			transform.position = hit.point;
		}

		return hit;
	}
}
