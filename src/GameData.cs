/*
 * Serializable game state: full-version and new-user flags, a version string and level data.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameData
{
	public bool isFullVersion = false;
	public bool isNewUser = true;
	public string version = "0.1";
	
	public List<LevelData> levelDatas = new List<LevelData>();
}
