using UnityEngine;

//This action monitors if the player has hit the signpost to start the tutorial
public class MonitorStartAction : AbstractAction
{
    private GameManager _gameManager;

    public MonitorStartAction()
    {

    }

    protected override void OnStart()
    {
        // The handler is removed only in OnDestroy, so it stays subscribed after Stop.
        ProjectileManager.OnProjectileHit += ProjectileHitHandler;
    }

    protected override void OnDestroy()
    {
        ProjectileManager.OnProjectileHit -= ProjectileHitHandler;
        _gameManager = null;
    }

    private void ProjectileSentHandler(GameObject sender)
    {
        if (_gameManager.localPlayerContainer != null && sender == _gameManager.localPlayerContainer.gameObject)
        {
        }
    }

    private void ProjectileHitHandler(GameObject sender, GameObject collided)
    {
        // A projectile from any sender that hits a SignpostCollider ends the action.
        if (collided.tag == "SignpostCollider")
        {
            Stop();
        }
    }

    /// <summary>
    /// Create a new instance of a MonitorStartAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The Gamemanager instance</param>
    /// <returns>A new MonitorStartAction instance</returns>
    public static MonitorStartAction Create(GameManager gameManager)
    {
        MonitorStartAction action = new MonitorStartAction();
        action._gameManager = gameManager;

        return action;
    }
}
