//Monitors the OVR warning shield and ends the action when the warning shield is no longer detected (disabled/faded away)
public class OculusWarningClearAction : AbstractAction
{
    public OculusWarningClearAction()
    {
    }

    /// <summary>
    /// Checked every Update. Stops as soon as OVRManager reports the health warning is not
    /// displayed, which is the first update if it was never shown.
    /// </summary>
    protected override void OnUpdate()
    {
        //If the health warning shield is no longer displayed, return
        //this means that the [E] button has been pressed
        if (!OVRManager.isHSWDisplayed)
        {
            //disable the action to that the Oculus is no longer being monitored for this Unity session
            Stop();
        }
    }

    /// <summary>
    /// Create a new instance of a OculusWarningClearAction
    /// </summary>
    /// <returns>A new OculusWarningClearAction instance</returns>
    public static OculusWarningClearAction Create()
    {
        OculusWarningClearAction action = new OculusWarningClearAction();
        return action;
    }
}
