/*
 * Turns a computer player toward its nearest living enemy and ends once it faces it. OnStart picks
 * the closest enemy by squared distance and sets it as the container's rotate target. OnUpdate
 * measures the remaining yaw each frame and stops within 0.2 degrees, optionally raising a success
 * event through the controller. With no living enemy it raises the optional fail event and stops
 * at once; OnStop clears the rotate target.
 */
using UnityEngine;

public class PlayerControllerFindEnemyAction : AbstractAction {
    private NPCPlayerController _playerController;
    private string _successEventName;
    private string _failEventName;
    
    public PlayerControllerFindEnemyAction() {
    }
    #region AbstractAction
    protected override void OnStart() {
        if (_isComplete) return;
		
	    AbstractPlayerContainer enemyContainer = FindNearestEnemy();
	    if (enemyContainer)	{
            _playerController.playerContainer.rotateTarget = enemyContainer.transform;
        } else {
            // Only the two-event overload sets a fail name; the one-argument overload stops
            // without raising anything.
            if (_failEventName != null) {
                GenericEventArgs args = new GenericEventArgs(_failEventName);
                _playerController.HandleEvent(this, args);
            }
            Stop();
        }
    }
	
    protected override void OnStop() {
		_playerController.playerContainer.rotateTarget = null;
    }
	
	protected override void OnDestroy() {
		if (_playerController && _playerController.playerContainer) {
		    _playerController.playerContainer.rotateTarget = null;
		}
		_playerController = null;
	}
	
	protected override void OnUpdate() {
        if (_isComplete) return;

		Vector3 lookVector = _playerController.playerContainer.rotateTarget.position - _playerController.playerContainer.transform.position;
		
		// calculate the angle could be in a Helper class
		float angle = Mathf.Atan2(lookVector.z, lookVector.x) * -Mathf.Rad2Deg;
		// Yaw worked from the flat x/z offset: a target along +x gives Atan2(0, 1) = 0, minus 90
		// is -90, which AngleAxis reports as a yaw of 270.
		angle -= 90;
		Quaternion toRotation = Quaternion.AngleAxis(angle, Vector3.up);
		
		// The yaw difference is wrapped, so 359.9 against 0.1 counts as 0.2 apart.
		float anglediff = Mathf.Abs(Mathf.DeltaAngle(_playerController.playerContainer.GetComponent<Rigidbody>().transform.rotation.eulerAngles.y, toRotation.eulerAngles.y));
		
		// The success event is raised before Stop, and OnStop then clears the rotate target.
		if (anglediff <= 0.2f)	{
            if (_successEventName != null) {
                GenericEventArgs args = new GenericEventArgs(_successEventName);
                _playerController.HandleEvent(this, args);
            }
            
		    Stop();
        }
    }
	#endregion

    
	#region methods
    private AbstractPlayerContainer FindNearestEnemy() {
		AbstractPlayerContainer nearest = null;
		var nearestDistanceSqr = Mathf.Infinity;
		var pos = _playerController.playerContainer.transform.position;

		// iterate through our enemy GameObjects and keep track of the nearest to the player
		foreach (AbstractPlayerContainer containerInspect in _playerController.playerContainer.enemies) {
			// Destroyed entries and those with health 0 or less are skipped; squared distance
			// avoids a square root and keeps the same ordering.
			if (containerInspect != null && containerInspect.health > 0) {
		            Vector3 difference = containerInspect.transform.position - pos;
		
		            var distance = difference.sqrMagnitude;

		            if (distance < nearestDistanceSqr) {
			            nearestDistanceSqr = distance;
			            nearest = containerInspect;
		            }
		        }
		}
			
		// Null when the enemy list has no living member.
		return nearest;
	}
    #endregion

    
	#region methodsStatic
    public static PlayerControllerFindEnemyAction Create(NPCPlayerController playerController) {
        PlayerControllerFindEnemyAction action = new PlayerControllerFindEnemyAction();
        action._playerController = playerController;
		    
	    return action;
    }
	
	public static PlayerControllerFindEnemyAction Create(
			NPCPlayerController playerController,
			PlayerControllerStateEventType successEvent,
			PlayerControllerStateEventType failEvent ) {
				
		PlayerControllerFindEnemyAction action = Create(playerController);
		
		// The type is a class, so null is accepted and leaves that event unset.
		if (successEvent != null) {
			action._successEventName = successEvent.ToString();
		}
		if (failEvent != null) {
			action._failEventName = failEvent.ToString();
		}
		return action;
	}
    #endregion
}
