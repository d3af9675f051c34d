/// <summary>
/// A vehicle: the move action gives it only a translate target, which it drives straight to.
/// </summary>
public class VehiclePlayerAnimator : AbstractPlayerAnimator {
    protected override void SetAnimatorType() {
        _playerAnimatorType = PlayerAnimatorType.Vehicle;
    }
}
