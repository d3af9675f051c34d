// Stand-in for the Oculus integration (OVR, global namespace): OVRCameraRig with its head
// (centerEyeAnchor), OVRManager.display.RecenterPose and OVRManager.isHSWDisplayed.
using UnityEngine;

public class OVRCameraRig : MonoBehaviour
{
	/// <summary>The head: its local rotation is the head's pose, which the host turns.</summary>
	public Transform centerEyeAnchor;

	void Awake()
	{
		if (centerEyeAnchor != null) return;
		var head = new GameObject("CenterEyeAnchor");
		head.transform.parent = transform;
		head.transform.localPosition = Vector3.zero;
		head.transform.localRotation = Quaternion.identity;
		centerEyeAnchor = head.transform;
	}
}

public class OVRDisplay
{
	/// <summary>Makes the head's present facing the forward one: each rig's head back to its rest rotation.</summary>
	public void RecenterPose()
	{
		foreach (OVRCameraRig rig in Object.FindObjectsOfType<OVRCameraRig>())
			if (rig.centerEyeAnchor != null) rig.centerEyeAnchor.localRotation = Quaternion.identity;
	}
}

public class OVRManager : MonoBehaviour
{
	public static OVRDisplay display { get; } = new OVRDisplay();

	/// <summary>The health-and-safety warning never shows here.</summary>
	public static bool isHSWDisplayed { get { return false; } }
}
