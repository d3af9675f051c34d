using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new world on the stand-in, built by the example's scene builders, with a save folder of its own;
/// the tests run frames and give input through the example's Commands.
/// </summary>
public static class World
{
	public static GameManager Game {
		get { return GameManager.Instance; }
	}

	public static string SavePath {
		get { return Application.persistentDataPath + "/userGameData.gd"; }
	}

	/// <summary>
	/// Starts the game from its first scene; a given GameData is the saved file it finds.
	/// </summary>
	public static void Start(GameData saved = null)
	{
		Host.NewWorld();
		string saves = Path.Combine(Path.GetTempPath(), "snowball-tests");
		if (Directory.Exists(saves)) {
			Directory.Delete(saves, true);
		}
		Host.persistentDataPath = Path.Combine(saves, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Host.persistentDataPath);
		if (saved != null) {
			using (FileStream file = File.Create(SavePath)) {
				new BinaryFormatter().Serialize(file, saved);
			}
		}
		Commands.AfterFrame = null;
		Scenes.Register();
		Host.LoadFirstScene(Scenes.First);
	}

	/// <summary>
	/// A returning user's saved data: the defaults after the tutorial.
	/// </summary>
	public static GameData Returning()
	{
		GameData data = Scenes.DefaultGameData();
		data.isNewUser = false;
		return data;
	}

	public static void Until(Func<bool> condition, float seconds = 30f)
	{
		float end = Time.time + seconds;
		while (!condition()) {
			Assert.True(Time.time < end, "timed out");
			Commands.Frame();
		}
	}

	public static bool InState(GameManagerStateType stateType)
	{
		return Game != null && Game.currentState != null && Game.currentState.Name == stateType.ToString();
	}

	/// <summary>
	/// Runs until the state is entered and its scene's objects are there.
	/// </summary>
	public static void ToState(GameManagerStateType stateType, float seconds = 30f)
	{
		Until(() => InState(stateType), seconds);
	}
}
