using System;
using UnityEngine;

/// <summary>
/// Waits for one menu selection, turns it into a start-level or start-tutorial event, then stops.
/// </summary>
public class MonitorMenuAction : AbstractAction
{
    private GameManager _gameManager;

    private string _startLevelEventName;
    private string _startTutorialEventName;

    public MonitorMenuAction()
    {

    }

    protected override void OnStart()
    {
        // Removed in OnStop, so only the running action reacts to a selection.
        MenuController.SelectHandler += SelectHandler;

        // Requires MenuController.Instance to exist in the loaded menu scene.
        MenuController.Instance.StartMusic();
    }

    protected override void OnStop()
    {
        MenuController.SelectHandler -= SelectHandler;
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    private void SelectHandler(object sender, EventArgs e)
    {
        // e must be a SelectArgs, or evt is null.
        MenuController.SelectArgs evt = e as MenuController.SelectArgs;

        // A non-negative index selects a level, and a negative one selects the tutorial.
        if (evt.index >= 0)
        {
            if (_startLevelEventName != null)
            {
                // Stores the index minus one because LoadNextLevelAction increments before
                // loading, so selecting 2 loads level 2.
                _gameManager.currentLevelIndex = evt.index - 1;
                GenericEventArgs args = new GenericEventArgs(_startLevelEventName);
                _gameManager.HandleEvent(this, args);
            }
        }
        else
        {
            if (_startTutorialEventName != null)
            {
                // Set to -1 so the level flow after the tutorial starts at level 0.
                _gameManager.currentLevelIndex = -1;
                GenericEventArgs args = new GenericEventArgs(_startTutorialEventName);
                _gameManager.HandleEvent(this, args);
            }
        }

        // With the single-argument Create, no event names are set, so a selection only stops the
        // action.
        Stop();
    }

    /// <summary>
    /// Create a new instance of a MonitorMenuAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
    /// <returns>A new MonitorMenuAction instance</returns>
    public static MonitorMenuAction Create(GameManager gameManager)
    {
        MonitorMenuAction action = new MonitorMenuAction();

        action._gameManager = gameManager;

        return action;
    }

    /// <summary>
    /// Create a new instance of a MonitorMenuAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
    /// <param name="startLevelEventType" type="GameManagerStateEventType">The event type that is fired when a new level is started from the menu</param>
    /// <param name="startTutorialEventType" type="GameManagerStateEventType">The event type that is fired when the tutorial is started from the menu</param>
    /// <returns>A new MonitorMenuAction instance</returns>
    public static MonitorMenuAction Create(GameManager gameManager, GameManagerStateEventType startLevelEventType, GameManagerStateEventType startTutorialEventType)
    {
        MonitorMenuAction action = new MonitorMenuAction();

        action._gameManager = gameManager;

        if (startLevelEventType != null)
            action._startLevelEventName = startLevelEventType.ToString();

        if (startTutorialEventType != null)
            action._startTutorialEventName = startTutorialEventType.ToString();

        return action;
    }
}
