/*
 * Shows a title in the first child Text, which Awake finds and blanks; SetText replaces its
 * content.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleController : MonoBehaviour {

	Text textObject;
	
	void Awake(){
		textObject = GetComponentInChildren<Text>();
		textObject.text = string.Empty;
	}
	
	public void SetText(string value){
		textObject.text = value;
	}
}
