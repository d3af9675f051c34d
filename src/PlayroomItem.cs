/*
 * A minimal playroom item of DEFAULT type; Create places it on a new GameObject named
 * PlayroomItem.
 */
using UnityEngine;

public class PlayroomItem : AbstractPlayroomItem {
	
	// Use this for initialization
	void Awake () {

		_playroomItemType = PlayroomItemType.DEFAULT;
	}

	public static PlayroomItem Create()
	{
		PlayroomItem playroomItem = new GameObject("PlayroomItem").AddComponent<PlayroomItem>();
		
		return playroomItem;
	}
}
