using System;
using UnityEngine;

/// <summary>
/// Holds the results state's action list until MenuResult raises CompleteHandler, then stops. The
/// GameManager passed to Create is not kept.
/// </summary>
public class MonitorMenuResultAction : AbstractAction
{
    public MonitorMenuResultAction()
    {

    }

    protected override void OnStart()
    {
        // Removed in OnStop, so later completions do not reach this action.
        MenuResult.CompleteHandler += CompleteHandler;
    }

    protected override void OnStop()
    {
        MenuResult.CompleteHandler -= CompleteHandler;
    }

    protected override void OnDestroy()
    {
    }

    private void CompleteHandler(object sender, EventArgs e)
    {
        Stop();
    }

    /// <summary>
    /// Create a new instance of a MonitorMenuResultAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
    /// <returns>A new MonitorMenuResultAction instance</returns>
    public static MonitorMenuResultAction Create(GameManager gameManager)
    {
        MonitorMenuResultAction action = new MonitorMenuResultAction();

        return action;
    }
}
