using System;
using UnityEngine;

/// <summary>
/// Holds the game-over state's action list until MenuGameOverController raises ClickHandler, then
/// stops. The GameManager passed to Create is not kept.
/// </summary>
public class MonitorMenuGameOverAction : AbstractAction
{

    public MonitorMenuGameOverAction()
    {

    }

    protected override void OnStart()
    {
        // Removed in OnStop, so a click after the action ends has no effect.
        MenuGameOverController.ClickHandler += ClickHandler;
    }

    protected override void OnStop()
    {
        MenuGameOverController.ClickHandler -= ClickHandler;
    }

    protected override void OnDestroy()
    {
    }

    private void ClickHandler(object sender, EventArgs e)
    {
        Stop();
    }

    /// <summary>
    /// Create a new instance of a MonitorMenuGameOverAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
    /// <returns>A new MonitorMenuGameOverAction instance</returns>
    public static MonitorMenuGameOverAction Create(GameManager gameManager)
    {
        MonitorMenuGameOverAction action = new MonitorMenuGameOverAction();

        return action;
    }
}
