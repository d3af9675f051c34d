using UnityEngine;

/// <summary>
/// Base of the player animators: a state machine on the player's GameObject that moves and turns the
/// player, makes its moves (attack, duck, stand, taunt) and reacts to the hits that ProjectileManager
/// reports.
/// </summary>
public class AbstractPlayerAnimator : SimpleStateGameObject {
	#region instance variables
    protected PlayerAnimatorType _playerAnimatorType;
    protected AbstractPlayerContainer _playerContainer;
    protected Vector3 _translateVector = Vector3.zero;
    protected Vector3 _rotateVector = Vector3.zero;
    private float _stateTime;
    private bool _isHitPending;
	#endregion
	#region Inspector variables
    // units per second and degrees per second, scaled by the container's speed
    public float translateSpeed = 2f;
    public float rotateSpeed = 180f;
    // seconds from the start of an attack to the throw, and of the hit reaction and the recovery
    public float throwDelay = 0.3f;
    public float hitReactDuration = 1f;
    public float recoverDuration = 0.5f;
	#endregion
    #region properties
    public PlayerAnimatorType playerAnimatorType {
        get { return _playerAnimatorType; }
    }
    
    public IState currentState {
        get { return stateManager.currentState; }
    }
    
    private bool IsState(PlayerAnimatorStateType stateType) {
        return currentState.Name == stateType.ToString();
    }
    #endregion
    #region methods
    protected virtual void Awake() {
        SetAnimatorType();
        _playerContainer = GetComponent<AbstractPlayerContainer>();
        
        PlayerAnimatorStateType[] stateTypes = {
            PlayerAnimatorStateType.Default,
            PlayerAnimatorStateType.Attacking,
            PlayerAnimatorStateType.Ducking,
            PlayerAnimatorStateType.Taunting,
            PlayerAnimatorStateType.HitReacting,
            PlayerAnimatorStateType.Recovering,
            PlayerAnimatorStateType.Down
        };
        foreach (PlayerAnimatorStateType stateType in stateTypes) {
            AddState(GenericState.Create(stateType.ToString()));
        }
        ChangeState(PlayerAnimatorStateType.Default);
        
        ProjectileManager.OnProjectileHit += HandleProjectileHit;
    }
    
    protected virtual void OnDestroy() {
        ProjectileManager.OnProjectileHit -= HandleProjectileHit;
    }
    
    protected virtual void SetAnimatorType() {
    }
    
    /// <summary>
    /// Called on every change of state; subclasses show the move.
    /// </summary>
    protected virtual void OnStateChange(PlayerAnimatorStateType stateType) {
    }
    
    /// <summary>
    /// Called when a hit has taken health.
    /// </summary>
    protected virtual void OnHit() {
    }
    
    protected void ChangeState(PlayerAnimatorStateType stateType) {
        _stateTime = 0;
        SetState(stateType.ToString());
        
        if (_playerContainer.projectilePlaceholder != null) {
            _playerContainer.projectilePlaceholder.SetActive(stateType == PlayerAnimatorStateType.Attacking);
        }
        OnStateChange(stateType);
    }
    
    /// <summary>
    /// An attack leaves a duck: the keyboard's Fire1 while Fire2 is held.
    /// </summary>
    public virtual void Attack() {
        if (IsState(PlayerAnimatorStateType.Default) || IsState(PlayerAnimatorStateType.Ducking)) {
            AudioManager.PlayClipAtPosition(_playerContainer.soundThrow, transform.position);
            ChangeState(PlayerAnimatorStateType.Attacking);
        }
    }
    
    public virtual void Duck() {
        if (IsState(PlayerAnimatorStateType.Default)) {
            ChangeState(PlayerAnimatorStateType.Ducking);
        }
    }
    
    public virtual void Stand() {
        if (IsState(PlayerAnimatorStateType.Ducking) || IsState(PlayerAnimatorStateType.Taunting)) {
            ChangeState(PlayerAnimatorStateType.Default);
        }
    }
    
    public virtual void Taunt() {
        if (IsState(PlayerAnimatorStateType.Default)) {
            AudioManager.PlayClipAtPosition(_playerContainer.soundLaugh, transform.position);
            ChangeState(PlayerAnimatorStateType.Taunting);
        }
    }
    
    /// <summary>
    /// Moves the player along its own axes while it has no translate target.
    /// </summary>
    public virtual void SetTranslateVector(Vector3 translateVector) {
        _translateVector = translateVector;
    }
    
    /// <summary>
    /// y turns the player while it has no rotate target, x tilts its aim.
    /// </summary>
    public virtual void SetRotateVector(Vector3 rotateVector) {
        _rotateVector = rotateVector;
    }
    
    protected virtual void Update() {
        _stateTime += Time.deltaTime;
        
        if (_isHitPending) {
            _isHitPending = false;
            ReactToHit();
        }
        
        if (IsState(PlayerAnimatorStateType.Attacking) && _stateTime >= throwDelay) {
            Throw();
            ChangeState(PlayerAnimatorStateType.Default);
        } else if (IsState(PlayerAnimatorStateType.HitReacting) && _stateTime >= hitReactDuration) {
            AudioManager.PlayClipAtPosition(_playerContainer.soundRecover, transform.position);
            ChangeState(PlayerAnimatorStateType.Recovering);
        } else if (IsState(PlayerAnimatorStateType.Recovering) && _stateTime >= recoverDuration) {
            ChangeState(PlayerAnimatorStateType.Default);
        } else if (IsState(PlayerAnimatorStateType.Down)) {
            // a player that is down makes no move until its health is restored
            if (_playerContainer.health <= 0) {
                return;
            }
            if (_playerContainer.zzzsParticleSystem != null) {
                _playerContainer.zzzsParticleSystem.SetActive(false);
            }
            ChangeState(PlayerAnimatorStateType.Default);
        }
        
        Move();
    }
    
    private void Move() {
        Transform playerTransform = _playerContainer.transform;
        float speed = _playerContainer.speed * Time.deltaTime;
        
        if (_playerContainer.rotateTarget != null) {
            // players face their local -z: the same yaw that the controller's actions wait for
            Vector3 lookVector = _playerContainer.rotateTarget.position - playerTransform.position;
            float angle = Mathf.Atan2(lookVector.z, lookVector.x) * -Mathf.Rad2Deg - 90;
            Quaternion toRotation = Quaternion.AngleAxis(angle, Vector3.up);
            playerTransform.rotation = Quaternion.RotateTowards(playerTransform.rotation, toRotation, rotateSpeed * speed);
        } else if (_rotateVector != Vector3.zero) {
            playerTransform.rotation = playerTransform.rotation * Quaternion.Euler(0, _rotateVector.y * rotateSpeed * speed, 0);
            
            if (_playerContainer.projectileAimTransform != null) {
                Transform aimTransform = _playerContainer.projectileAimTransform;
                aimTransform.localRotation = aimTransform.localRotation * Quaternion.Euler(-_rotateVector.x * rotateSpeed * speed, 0, 0);
            }
        }
        
        if (_playerContainer.translateTarget != null) {
            playerTransform.position = Vector3.MoveTowards(playerTransform.position, _playerContainer.translateTarget.position, translateSpeed * speed);
        } else if (_translateVector != Vector3.zero) {
            playerTransform.position += playerTransform.rotation * _translateVector * (translateSpeed * speed);
        }
    }
    
    private void Throw() {
        AbstractPlayerContainer container = _playerContainer;
        Vector3 launchVector = container.projectileAimTransform.forward * container.strength;
        
        ProjectileManager.CreateProjectile(container.gameObject, container.projectileSpawnPoint, launchVector, container.GetComponent<Collider>());
    }
    
    /// <summary>
    /// A hit by another player's snowball: blocked while ducking, else it takes one health at once,
    /// and the player reacts on its next update, after every listener has seen the hit.
    /// </summary>
    private void HandleProjectileHit(GameObject sender, GameObject collided) {
        if (sender == null || sender == _playerContainer.gameObject || IsState(PlayerAnimatorStateType.Down)) {
            return;
        }
        if (collided.GetComponentInParent<AbstractPlayerContainer>() != _playerContainer) {
            return;
        }
        
        if (IsState(PlayerAnimatorStateType.Ducking)) {
            AudioManager.PlayClipAtPosition(_playerContainer.soundBlock, transform.position);
            return;
        }
        
        _playerContainer.health -= 1;
        _isHitPending = true;
    }
    
    private void ReactToHit() {
        AudioManager.PlayClipAtPosition(_playerContainer.soundHit, transform.position);
        PlayParticles(_playerContainer.burstParticleSystem);
        OnHit();
        
        if (_playerContainer.health <= 0) {
            AudioManager.PlayClipAtPosition(_playerContainer.soundBodyFall, transform.position);
            PlayParticles(_playerContainer.zzzsParticleSystem);
            ChangeState(PlayerAnimatorStateType.Down);
        } else {
            AudioManager.PlayClipAtPosition(_playerContainer.soundDizzy, transform.position);
            PlayParticles(_playerContainer.starParticleSystem);
            ChangeState(PlayerAnimatorStateType.HitReacting);
        }
    }
    
    private void PlayParticles(GameObject particles) {
        // particle objects that a scene leaves empty are skipped
        if (particles == null) {
            return;
        }
        particles.SetActive(true);
        
        ParticleSystem particleSystem = particles.GetComponent<ParticleSystem>();
        if (particleSystem != null) {
            particleSystem.Play();
        }
    }
    #endregion
    #region methodsStatic
    /// <summary>
    /// Adds the animator of the given type; None adds nothing and returns null.
    /// </summary>
    public static AbstractPlayerAnimator AddComponent(GameObject gameObject, PlayerAnimatorType animatorType) {
        switch (animatorType) {
        case PlayerAnimatorType.Avatar:
            return gameObject.AddComponent<AvatarPlayerAnimator>();
        case PlayerAnimatorType.FirstPerson:
            return gameObject.AddComponent<FirstPersonPlayerAnimator>();
        case PlayerAnimatorType.Vehicle:
            return gameObject.AddComponent<VehiclePlayerAnimator>();
        }
        return null;
    }
    #endregion
}
