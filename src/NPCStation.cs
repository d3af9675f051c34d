/*
 * A waypoint holding its occupant, a deck of NPC action types and links to other stations; the
 * editor draws it as a green sphere with blue lines to each link.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCStation : MonoBehaviour
{
	public AbstractPlayerContainer occupant;
	public List<NPCActionType> actionDeck = new List<NPCActionType>();
	public List<NPCStation> connectingStations = new List<NPCStation>();
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Vector4(0f, 1f, 0f, 0.5f);
		Gizmos.DrawSphere(transform.position, transform.localScale.y * 0.5f);
		
		foreach (NPCStation station in connectingStations)
		{
			if (station != null)
			{
				Gizmos.color = Color.blue;
				Gizmos.DrawLine(transform.position, station.transform.position);
			}
		}
	}
	
}
