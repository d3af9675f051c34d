using UnityEngine;

/// <summary>
/// Watches a level in play. The level is won when every Character in the playroom has no health
/// left, and lost when the player's health reaches zero after a hit. Also gathers the data for the
/// score.
/// </summary>
public class MonitorLevelAction : AbstractAction
{
    private GameManager _gameManager;
    private string _completeEventName;
    private string _failEventName;
	
	private LevelScoreData levelScoreData = new LevelScoreData();
	
	//Keep track of throws
	private float throwCount;
	//Keep track of enemy's HP
	private float enemyHpCount;
	//Keep track of targer time to beat to make this level
	private float targetTime;
	//Keep track of actual time to finish this level
	private float elapsedTime;
	//Keep track of if the enemy has hit the player with a projectile
	private bool isCheckingHealth;
	
	private AudioSource _music;

    public MonitorLevelAction()
    {

    }

    protected override void OnStart()
    {
        // Both handlers are removed in OnStop, and these pairs must stay matched so a stopped
        // action gets no more events.
        ProjectileManager.OnProjectileSent += ProjectileSentHandler;
        ProjectileManager.OnProjectileHit += ProjectileHitHandler;
		
		//score metrics
		levelScoreData.level = _gameManager.currentLevelIndex;
		
		//keep track of throws
		throwCount = 0;
		
		//keep track of enemy's HP
		enemyHpCount = 0;
		
		//get target time
		//Get the total HP of the npc
		targetTime = 10f;
		// The target time is 10 seconds plus 40 per Character, so two enemies give 90 seconds.
		// enemyHpCount is the sum of their defaultHealth.
		foreach (AbstractPlayroomItem item in _gameManager.currentPlayroom.children)
		{
			if(item.gameObject.tag == ("Character"))
			{
				// Every child tagged Character must carry an AbstractPlayerContainer.
				AbstractPlayerContainer pc = item.gameObject.GetComponent<AbstractPlayerContainer>();
				enemyHpCount += pc.defaultHealth;
				targetTime +=  40f;
			}
		}
		
		//track elapsed time
		elapsedTime = 0;
		
		//track if a projectile has hit the player
		isCheckingHealth = false;
		
		//Play music in 3D
		_music = AudioManager.PlayClipAtPosition("Theme_001", _gameManager.localPlayerContainer.transform.position);
		AudioManager.SetVolume(AudioManager.DEFAULT_VOLUME);
		
		// Turns on the player's collider so projectiles can hit the player during play.
		Collider playerCollider = _gameManager.localPlayerContainer.GetComponent<Collider>();
		if(playerCollider != null)
			playerCollider.enabled = true;
    }

    protected override void OnStop()
    {
		AudioManager.StopAudioSource(_music);
				
        ProjectileManager.OnProjectileSent -= ProjectileSentHandler;
        ProjectileManager.OnProjectileHit -= ProjectileHitHandler;
		
		_music = null;
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    protected override void OnFixedUpdate()
    {
		//track elapsed time
		elapsedTime += Time.deltaTime;
		
        // win starts true, so a playroom with no Characters counts as a win on the first step.
        bool win = true;
        foreach (AbstractPlayroomItem item in _gameManager.currentPlayroom.children)
        {
			if (item.gameObject.tag == ("Character"))
			{
				AbstractPlayerContainer pc = item.gameObject.GetComponent<AbstractPlayerContainer>();
				if (pc.health > 0)
				{
					win = false;
					break;
				}
			}
        }

        if (win)
        {
			//Tally win score
			TallyWinScore();

            if (_completeEventName != null)
            {
                GenericEventArgs args = new GenericEventArgs(_completeEventName);
                _gameManager.HandleEvent(this, args);
            }

            Stop();
        }
		
		//Check player health
		if(isCheckingHealth)
		{
			// Runs one physics step after the hit was reported, and only once per report.
			CheckHealth();
			isCheckingHealth = false;
		}
    }

    private void ProjectileSentHandler(GameObject sender)
    {
        if (_gameManager.localPlayerContainer != null && sender == _gameManager.localPlayerContainer.gameObject)
        {
			//get the throw count
			throwCount ++;
        }
    }

    private void ProjectileHitHandler(GameObject sender, GameObject collided)
    {
        // Only hits on the local player set the flag. Hits on enemies are not tracked here.
        if (_gameManager.localPlayerContainer != null && collided == _gameManager.localPlayerContainer.gameObject)
		{
            //Check player health - do this once in the next pass of FixedUpdate. This will allow the helth animation to finish.
			isCheckingHealth = true;
        }
    }
	
	private void CheckHealth()
	{
		//If the player' health is 0, then the game is lost
		if (_gameManager.localPlayerContainer.health <= 0)
        {
            if (_failEventName != null)
            {
                GenericEventArgs args = new GenericEventArgs(_failEventName);
                _gameManager.HandleEvent(this, args);
            }

            Stop();
        }
	}
	
	private void TallyWinScore()
	{
		//calculate offense score
		float divideValue = 3.0f;
		// Each of the three ratios is clamped, then divided by 3, so the three stored scores add
		// up to at most 1. For example, 6 enemy HP over 20 throws gives 0.3, and diff becomes 0.6.
		float throwPercent = enemyHpCount / throwCount;// 10% = 0.1f (1 = success)
		float diff = throwPercent / 0.5f;
		
		
		if(diff >= 1)
			diff = 1;
		else if(diff < 0.5f)
			diff = 0.5f;
		
		levelScoreData.offenseScore = diff / divideValue;
		
		//calculate defense score
		float defenseVal = _gameManager.localPlayerContainer.health / _gameManager.localPlayerContainer.defaultHealth; // 75% = 0.75f (lower is better)
		
		if(defenseVal >= 1)
			defenseVal = 1;
		else if(defenseVal < 0.1f)
			defenseVal = 0.1f;
		
		levelScoreData.defenseScore = defenseVal / divideValue;
		
		//calculate time score
		float timeVal = targetTime / elapsedTime;
		
		if(timeVal >= 1)
			timeVal = 1;
		else if(timeVal < 0.1f)
			timeVal = 0.1f;
		
		levelScoreData.timeScore = timeVal / divideValue;
		
		//calculate total score
		int totalScore = Mathf.FloorToInt(diff + defenseVal + timeVal);
		SetScore (totalScore);
		
		//save the level data to send to the results scene
		_gameManager.lastLevelScoreData = levelScoreData;
	}
	
	private void SetScore(int score)
	{
		// Writes into the LevelData at currentLevelIndex, and hiscore only ever rises. It reaches
		// disk through the SaveLevelDataAction in the results state.
		LevelData levelData = _gameManager.gameData.levelDatas[_gameManager.currentLevelIndex];
		levelData.lastScore = score;
		if (levelData.lastScore > levelData.hiscore)
		{
			levelData.hiscore = levelData.lastScore;
		}
	}
	
    public static MonitorLevelAction Create(GameManager gameManager, GameManagerStateEventType completeEventType, GameManagerStateEventType failEventType)
    {
        MonitorLevelAction action = new MonitorLevelAction();

        action._gameManager = gameManager;
        if (completeEventType != null)
            action._completeEventName = completeEventType.ToString();

        if (failEventType != null)
            action._failEventName = failEventType.ToString();

        return action;
    }
}
