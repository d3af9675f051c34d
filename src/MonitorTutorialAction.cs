using UnityEngine;
using System.Collections.Generic;

//Monitors the action of playing the tutorial level
public class MonitorTutorialAction : AbstractAction
{
    private GameManager _gameManager;
	
	private AudioSource _music;

    //Tracks the hit npcs that start the player + npc conversation
    private List<PlayerContainer> hitNpcs;

    //Tracks the npcs in the playroom
    private List<PlayerContainer> npcs;

    //Tracks the number of times the user hits the menu - at second hit, close the tutorial
    private int menuHitCount;

    public MonitorTutorialAction()
    {

    }

    protected override void OnStart()
    {
        // Removed in both OnStop and OnDestroy. Removing a handler that is not subscribed has no
        // effect on a C# event.
        ProjectileManager.OnProjectileHit += ProjectileHitHandler;

        //Store the playroom object
        GameObject playroomContainer = GameObject.FindWithTag("Playroom");
        // Without an object tagged Playroom, the playroom already stored on the GameManager is
        // used below.
        if (playroomContainer != null)
        {
            Playroom currentPlayroom = playroomContainer.GetComponent<Playroom>();
            _gameManager.currentPlayroom = currentPlayroom;
        }

        //Store the hit npcs so far. Used to monitor the ball throw counter and allow the player to progress
        hitNpcs = new List<PlayerContainer>();

        //Store the npcs in this playroom
        npcs = new List<PlayerContainer>();
        // Only Character children that carry a PlayerContainer are tracked as NPCs.
        foreach (AbstractPlayroomItem item in _gameManager.currentPlayroom.children)
        {
            if (item.gameObject.tag == ("Character"))
            {
                PlayerContainer pc = item.gameObject.GetComponent<PlayerContainer>();

                if (pc != null)
                {
                    npcs.Add(pc);
                }
            }
        }

        //Count the number of signpost hits
        menuHitCount = 0;
		
		//Play music in 3D
		_music = AudioManager.PlayClipAtPosition("Theme_002", _gameManager.localPlayerContainer.transform.position);
		AudioManager.SetVolume(AudioManager.DEFAULT_VOLUME);
    }

    protected override void OnStop()
    {
		AudioManager.StopAudioSource(_music);
				
        ProjectileManager.OnProjectileHit -= ProjectileHitHandler;
		
		_music = null;
        hitNpcs = null;
        npcs = null;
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
        // Hits on anything but a Character return here. Only SignpostCollider hits are counted,
        // and the second one ends the tutorial.
        if (collided.tag != "Character")
        {
            if (collided.tag == "SignpostCollider")
            {
                //Track the number of times the signpost has been hit. If 2x or greather, end the tutorial.
                menuHitCount++;
                if (menuHitCount >= 2)
                {
                    StopTutorial();
                }
            }

            return;
        }

        //cache the character hit during game play
        PlayerContainer collidedContainer = collided.gameObject.GetComponentInParent<PlayerContainer>();

        // A Character hit with no PlayerContainer on it or its parents is ignored.
        if (collidedContainer == null)
            return;

        //The Player has hit an NPC
        if (sender == _gameManager.localPlayerContainer.gameObject)
        {
            //If the NPC the player has hit is not in the list...
            if (!hitNpcs.Contains(collidedContainer))
            {
                //Add the npc to the stack and initiate a converation
                hitNpcs.Add(collidedContainer);

                //The player needs to be the enemy now
                AbstractPlayerContainer playerContainer = _gameManager.localPlayerContainer.gameObject.GetComponent<AbstractPlayerContainer>();
                // From now on the NPC that was hit targets only the player.
                collidedContainer.enemies.Clear();
                collidedContainer.enemies.Add(playerContainer);

                //Remove this player as an enemy to the other NPCs
                foreach (PlayerContainer npcPlayerController in npcs)
                {
                    // The other NPCs stop treating the hit NPC as an enemy.
                    if (npcPlayerController.enemies.Contains(collidedContainer))
                        npcPlayerController.enemies.Remove(collidedContainer);
                }

                collidedContainer.health = 2;
            }
            else  //The player has hit a 2nd time (after) the conversation has been initiated
            {
                // A second hit ends the tutorial only if the NPC is not ducking, reacting to a hit
                // or recovering. Hits during those animations are ignored.
                string state = collidedContainer.playerAnimator.currentState.Name;

                if (state != PlayerAnimatorStateType.Ducking.ToString() && state != PlayerAnimatorStateType.HitReacting.ToString() && state != PlayerAnimatorStateType.Recovering.ToString())
                {
                    StopTutorial();
                }
            }
        }
        else if (collidedContainer.gameObject == _gameManager.localPlayerContainer.gameObject)  //The npc has hit the player
        {
            // The sender must carry a PlayerContainer whose playerController is an
            // NPCPlayerController.
            PlayerContainer hitPlayerContainer = sender.GetComponent<PlayerContainer>();

            if (hitPlayerContainer != null)
            {
                NPCPlayerController controller = hitPlayerContainer.playerController as NPCPlayerController;
                // Replaces the NPC's deck with a single Taunt, played from index 0.
                controller.actionDeck.Clear();
                controller.actionDeck.Add(NPCActionType.Taunt);
                controller.actionDeckIndex = 0;
            }

            //Remove this player as an enemy to the other NPCs
            foreach (PlayerContainer npcPlayerController in npcs)
            {
                // Here collidedContainer is the player, so the other NPCs stop treating the player
                // as an enemy.
                if (npcPlayerController.enemies.Contains(collidedContainer))
                    npcPlayerController.enemies.Remove(collidedContainer);
            }

            StopTutorial();
        }
    }

    /// <summary>
    /// The cleared isNewUser reaches disk only through the SaveLevelDataAction that follows in the
    /// tutorial state.
    /// </summary>
    private void StopTutorial()
    {
        //Mark the tutorial as complete - no need to restart the tutorial when the scene loads anew
        _gameManager.gameData.isNewUser = false;

        //Request the event for the tutorial action to end, wich will the fire the event to proceed to the level select menu / scene
        Stop();
    }

    /// <summary>
    /// Create a new instance of a MonitorTutorialAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The Gamemanager instance</param>
    /// <returns>A new MonitorTutorialAction instance</returns>
    public static MonitorTutorialAction Create(GameManager gameManager)
    {
        MonitorTutorialAction action = new MonitorTutorialAction();
        action._gameManager = gameManager;

        return action;
    }
}
