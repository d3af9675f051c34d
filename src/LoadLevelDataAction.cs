using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

//Load the contents of the userGameData file into the gameData variable in GameManager if the file exists, or replace it with the defaultGameData variable.
//This version of the data is stored in the userGameData file.
public class LoadLevelDataAction : AbstractAction
{
    private GameManager _gameManager;

    public LoadLevelDataAction()
    {
    }

    protected override void OnStart()
    {
        //Attempt to load previous level data from disk
        GameData data = null;
        if (File.Exists(Application.persistentDataPath + "/userGameData.gd"))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/userGameData.gd", FileMode.Open);
            data = (GameData)formatter.Deserialize(file);
            file.Close();
        }

        //If loaded data exists, but the version doesn't match current use default data
        if (data == null || data.version != _gameManager.defaultGameData.version)
        {
            data = _gameManager.defaultGameData;
        }

        _gameManager.gameData = data;

        Stop();
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    /// <summary>
    /// Create a new instance of a LoadLevelDataAction
    /// </summary>
    /// <param name="gameManager" type="GameManager">The GameManager instance</param>
    /// <returns>A new LoadLevelDataAction instance</returns>
    public static LoadLevelDataAction Create(GameManager gameManager)
    {
        LoadLevelDataAction action = new LoadLevelDataAction();
        action._gameManager = gameManager;

        return action;
    }
}
