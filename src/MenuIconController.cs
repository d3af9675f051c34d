/*
 * Shows exactly one of four icons for a score type.
 */
using UnityEngine.UI;
using UnityEngine;

public class MenuIconController : MonoBehaviour {
	public RawImage noneIcon;
	public RawImage offenseIcon;
	public RawImage defenseIcon;
	public RawImage timeIcon;

	public void SetIcon(LevelScoreType iconType) {
		// All four are switched off first so the previous icon never stays visible. Any type other
		// than Offense, Defense or Time gets noneIcon.
		noneIcon.gameObject.SetActive (false);
		offenseIcon.gameObject.SetActive (false);
		defenseIcon.gameObject.SetActive (false);
		timeIcon.gameObject.SetActive (false);
		
		if (iconType == LevelScoreType.Offense) {
			offenseIcon.gameObject.SetActive (true);
		}
		else if (iconType == LevelScoreType.Defense) {
			defenseIcon.gameObject.SetActive (true);
		}
		else if (iconType == LevelScoreType.Time) {
			timeIcon.gameObject.SetActive (true);
		}
		else {
			noneIcon.gameObject.SetActive (true);
		}
	}
}
