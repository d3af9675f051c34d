using UnityEngine;

public class AvatarUvController : MonoBehaviour {
	// avoid ZFighting
	public Vector2 baseUvOffset = Vector2.zero;
	public Vector2 blinkUvOffset = Vector2.zero;
	
	// private
	private Animator animator;
	private Mesh mesh;
	private Vector2[] eyesOpenUvs;
	private Vector2[] eyesClosedUvs;
	public bool isEyesClosed;
	
	void Awake () {
		animator = GetComponent<Animator>();
		
		// create copy of the SkinnedMeshRenderer's original mesh
		SkinnedMeshRenderer faceRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		// The copy gives this avatar its own mesh, so UV changes do not reach others sharing the
		// asset.
		mesh = (Mesh) Instantiate(faceRenderer.sharedMesh);
		faceRenderer.sharedMesh = mesh;
		
		// store copy of original eyes open uv data
		eyesOpenUvs = mesh.uv;
		
		for (var i = 0; i < eyesOpenUvs.Length; i++) {
			eyesOpenUvs[i] += baseUvOffset;
		}
		
		mesh.uv = eyesOpenUvs;
		
		// modify original uv data for copy of eyes closed
		eyesClosedUvs = mesh.uv;
		for (var i = 0; i < eyesClosedUvs.Length; i++) {
			eyesClosedUvs[i] += blinkUvOffset;
		}
	}
	
	void Update () {
		float blinkCurveValue = animator.GetFloat("blinkCurve");
		
		bool blinkState = false;
		// Any positive curve value counts as closed. UVs are only reassigned when the state flips.
		if(blinkCurveValue > 0){
			blinkState = true;
		}
		
		if(isEyesClosed != blinkState){
			isEyesClosed = blinkState;
			
			if (isEyesClosed == true) {
				mesh.uv = eyesClosedUvs;
		    }
		    else {
		        mesh.uv = eyesOpenUvs;
		    }
		}
	}
}
