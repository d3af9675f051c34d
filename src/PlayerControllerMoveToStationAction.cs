/*
 * Walks a computer player to a station. OnStart chooses the target, either a random free neighbour
 * of the current station or else the nearest free tagged station, and claims it through the
 * currentNPCStation setter. Non-vehicle players first turn in place through the rotate target and
 * then hand the same transform to the translate target; vehicles skip the turn and drive straight
 * there. OnUpdate frees the previously held station once the player is more than 1 unit away, and
 * OnStop clears the translate target and gives up the claim if the station was never reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerControllerMoveToStationAction : AbstractAction {
    private NPCPlayerController _playerController;
    /// <summary>
    /// Arrival radius, set in OnStart: 0.01 units for turn-then-walk players and 1 unit for
    /// vehicles.
    /// </summary>
    private float minTargetDistance;
    /// <summary>
    /// OnStop reads this to decide whether the claimed station is kept or released.
    /// </summary>
    private bool isTargetReached;
    
    public PlayerControllerMoveToStationAction() {
    }
    #region AbstractAction
    protected override void OnStart() {
        NPCStation station;
	    if (_playerController.currentNPCStation != null) {
		    // Returns the current station when it has no free neighbour.
		    station = FindConnectingStation();
	    } else {
		    station = FindNearestStation();
		    // With no free station, nothing is claimed and no target is set.
		    if (station == null) return;
	    }

	    isTargetReached = false;
	    // The setter ignores this when another container holds the station, and then
	    // currentNPCStation stays as it was.
	    _playerController.currentNPCStation = station;

	    // if no animator, rotate to point then move to final...this is probably too contrived
	    if (_playerController.playerContainer.playerAnimator.playerAnimatorType != PlayerAnimatorType.Vehicle) {
		    // The turn comes first; OnUpdate switches to translating only after the yaw lines up.
		    _playerController.playerContainer.rotateTarget = station.transform;
		    minTargetDistance = 0.01f;
	    } else {
		    // With the rotate target cleared, OnUpdate goes straight to its translate branch.
		    _playerController.playerContainer.rotateTarget = null;
		    _playerController.playerContainer.translateTarget = station.transform;
		    minTargetDistance = 1f;
	    }
    }
	
    protected override void OnStop() {
		_playerController.playerContainer.translateTarget = null;

		// A stop before arrival releases the current station, but only while this container is
		// still its occupant.
		if (!isTargetReached) {
			if (_playerController.currentNPCStation != null && _playerController.currentNPCStation.occupant == _playerController.playerContainer) {
				_playerController.currentNPCStation.occupant = null;
			}
		}
    }
    
	protected override void OnDestroy() {
		if (_playerController) {
			if (_playerController.playerContainer) {
				_playerController.playerContainer.translateTarget = null;
			}
		}
		_playerController = null;
	}
	
    protected override void OnUpdate() {
        if (_isComplete) return;

	    if (_playerController.playerContainer.rotateTarget != null) {
            float distanceToTarget = Vector3.Distance(_playerController.playerContainer.transform.position, _playerController.playerContainer.rotateTarget.position);
            // Already standing on the target: no turn is needed, and the player keeps its claim.
            if (distanceToTarget < minTargetDistance) {
                _playerController.playerContainer.rotateTarget = null;
                isTargetReached = true;
                Stop();
            } else {
                Vector3 lookVector = _playerController.playerContainer.rotateTarget.position - _playerController.playerContainer.transform.position;
                
                // calculate the angle could be in a Helper class
                float angle = Mathf.Atan2(lookVector.z, lookVector.x) * -Mathf.Rad2Deg;
                angle -= 90;
                Quaternion toRotation = Quaternion.AngleAxis(angle, Vector3.up);
                
                float anglediff = Mathf.Abs(Mathf.DeltaAngle(_playerController.playerContainer.GetComponent<Rigidbody>().transform.rotation.eulerAngles.y, toRotation.eulerAngles.y));
                // Walking starts only once the facing is within 0.001 degrees, far tighter than
                // the 0.2 used when facing an enemy; the rotate target becomes the translate
                // target in one step.
                if (anglediff <= 0.001f) {
                    _playerController.playerContainer.translateTarget = _playerController.playerContainer.rotateTarget;
                    _playerController.playerContainer.rotateTarget = null;
                }
            }
        } else {
            // With neither target set there is nothing left to reach, so the move counts as
            // arrived and the claim is kept.
            if (_playerController.playerContainer.translateTarget == null) {
				isTargetReached = true;
                Stop();
				return;
            } else {
				// The old claim stays until the player is more than 1 unit from it, and is then
				// dropped only if this container still holds it; lastNPCStation is cleared once
				// past that distance either way.
				if(_playerController.lastNPCStation != null) {
					float distanceToStation = Vector3.Distance(_playerController.playerContainer.transform.position, _playerController.lastNPCStation.transform.position);
					if(distanceToStation > 1f) {
						if(_playerController.lastNPCStation.occupant == _playerController.playerContainer) {
							_playerController.lastNPCStation.occupant = null;
						}
						_playerController.lastNPCStation = null;	
					}
				}
				
                float distanceToTarget = Vector3.Distance(_playerController.playerContainer.transform.position, _playerController.playerContainer.translateTarget.position);
                // Arrival uses <= here but < in the turning branch; for example, a vehicle exactly
                // 1 unit from the station has arrived.
                if (distanceToTarget <= minTargetDistance) {
					isTargetReached = true;
					Stop();
				}
			}
		}
    }
    #endregion
    
    private NPCStation FindConnectingStation()  {
        // Only non-null neighbours with no occupant qualify, so a neighbour already held by this
        // player is not picked.
        if (_playerController.currentNPCStation.connectingStations.Count > 0) {
			List<NPCStation> connectingStations = new List<NPCStation>();
			
				// populate with valid connecting stations
				foreach (NPCStation connectingStation in _playerController.currentNPCStation.connectingStations) {
				    if (connectingStation != null) {
					    if(connectingStation.occupant == null) connectingStations.Add(connectingStation);
				    }
			    }

			if(connectingStations.Count > 0) {
				// random selection
				int randomPick = Random.Range(0, connectingStations.Count);
			    // Random.Range with int bounds excludes the maximum, so three candidates give an
			    // index of 0, 1 or 2.
			    return connectingStations[randomPick];
			} else {
				// No free neighbour, or no neighbours at all, returns the current station, which
				// the setter treats as no change.
				return _playerController.currentNPCStation;
			}
		} else {
			return _playerController.currentNPCStation;
		}
    }
    
    private NPCStation FindNearestStation() {
        GameObject nearest = null;
        var nearestDistanceSqr = Mathf.Infinity;
        var pos = _playerController.playerContainer.transform.position;
        // Stations are found by the "NPCStation" tag and must also carry an NPCStation component.
        GameObject[] npcStations = GameObject.FindGameObjectsWithTag("NPCStation");
    
        // iterate through the station GameObjects and keep track of the nearest free one to the player
        foreach (GameObject npcStationGO in npcStations) {
            NPCStation npcStation = npcStationGO.GetComponent<NPCStation>();
            if(npcStation != null) {
                // Unlike the neighbour search, this search counts a station already held by this
                // player as free.
                if (npcStation.occupant == null || npcStation.occupant == _playerController.playerContainer) {
                    Vector3 difference = npcStationGO.transform.position - pos;
            
                    var distance = difference.sqrMagnitude;
            
                    if (distance < nearestDistanceSqr) {
                        nearestDistanceSqr = distance;
                        nearest = npcStationGO;
                    }
                }
            }
        }
    
        // if all stations are populated by NPCs (which isn't necessarily a bad thing)
        if (nearest == null) {
            // fail
            return null;
        } else {
            NPCStation returnNPCStation = nearest.GetComponent<NPCStation>();
            return returnNPCStation;
        }
    }
    #region methodsStatic
    public static PlayerControllerMoveToStationAction Create(NPCPlayerController playerController) {
        PlayerControllerMoveToStationAction action = new PlayerControllerMoveToStationAction();
        action._playerController = playerController;
        
        return action;
    }
    #endregion
}
