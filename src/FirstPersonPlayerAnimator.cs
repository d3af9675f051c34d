using UnityEngine;

/// <summary>
/// The local player seen from inside: ducking lowers the view to the duck point, standing raises it
/// back, and a hit splats the camera.
/// </summary>
public class FirstPersonPlayerAnimator : AbstractPlayerAnimator {
    private Transform view;
    private Vector3 viewStandPosition;
    private bool isViewLowered;
    
    protected override void SetAnimatorType() {
        _playerAnimatorType = PlayerAnimatorType.FirstPerson;
    }
    
    protected override void OnStateChange(PlayerAnimatorStateType stateType) {
        if (view == null) {
            OVRCameraRig cameraRig = GetComponentInChildren<OVRCameraRig>();
            if (cameraRig == null || _playerContainer.duckPoint == null) {
                return;
            }
            view = cameraRig.transform;
        }
        
        if (stateType == PlayerAnimatorStateType.Ducking) {
            viewStandPosition = view.localPosition;
            view.position = _playerContainer.duckPoint.position;
            isViewLowered = true;
        } else if (isViewLowered) {
            view.localPosition = viewStandPosition;
            isViewLowered = false;
        }
    }
    
    protected override void OnHit() {
        CameraSplatController splatController = GetComponentInChildren<CameraSplatController>();
        if (splatController != null) {
            splatController.ShowSplat();
        }
    }
}
