/*
 * Serializes GameManager's gameData with BinaryFormatter into userGameData.gd under the persistent
 * data path, the same file LoadLevelDataAction reads back, and stops within OnStart.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SaveLevelDataAction : AbstractAction
{
    private GameManager _gameManager;

    public SaveLevelDataAction()
    {
    }

    protected override void OnStart()
    {
        // With null gameData nothing is written and any earlier save stays, but the action still
        // stops.
        if(_gameManager.gameData != null)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // File.Create truncates any previous save, so the file holds only the latest data.
            FileStream file = File.Create(UnityEngine.Application.persistentDataPath + "/userGameData.gd");
            formatter.Serialize(file, _gameManager.gameData);
            file.Close();
        }

        Stop();
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    /// <summary>
    /// Create a new instance of a SaveLevelDataAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
    /// <returns>A new SaveLevelDataAction instance</returns>
    public static SaveLevelDataAction Create(GameManager gameManager)
    {
        SaveLevelDataAction action = new SaveLevelDataAction();
        action._gameManager = gameManager;

        return action;
    }
}
