using System;
using System.Runtime.Serialization;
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

    /// <summary>
    /// Runs in one step and stops at once, so the next action in the state sees gameData already
    /// set.
    /// </summary>
    protected override void OnStart()
    {
        //Attempt to load previous level data from disk
        GameData data = null;
        // This is the same path that SaveLevelDataAction writes under persistentDataPath.
        if (File.Exists(Application.persistentDataPath + "/userGameData.gd"))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream file = File.Open(Application.persistentDataPath + "/userGameData.gd", FileMode.Open))
            {
                try
                {
                    // A file that fails to deserialize or is not a GameData leaves data null, so
                    // the defaults below are used. Other exceptions, such as IO errors, still
                    // propagate.
                    data = (GameData)formatter.Deserialize(file);
                }
                catch (SerializationException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }
        }

        //If no data could be loaded (none saved, or a file that doesn't read as GameData), or its version doesn't match current, use default data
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
