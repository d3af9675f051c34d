/*
 * Serializable record for one level; hiscore defaults to -1, while lastScore defaults to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelData {
	
	public string sceneName;
	public string title;
	public bool isUnlocked;
    public bool isFullVersionOnly;
	public int lastScore;
	public int hiscore = -1;
}
