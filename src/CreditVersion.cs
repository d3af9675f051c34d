/*
 * Shows the game data's version string, prefixed with "v ", in an optional UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditVersion : MonoBehaviour {
	public Text versionText;
	
	void Awake () {
		if(versionText != null) {
			versionText.text = "v " + GameManager.Instance.gameData.version;
		}
	}
}
