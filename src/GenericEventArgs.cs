/*
 * Event data with a string type and a hashtable payload. The one-argument forms give an empty
 * table, and both fields are fixed once built.
 */
using UnityEngine;
using System.Collections;
using System;

public class GenericEventArgs : EventArgs
{
		public GenericEventArgs(string type) {
			Type = type;
			Data = new Hashtable();
		}
		
		public GenericEventArgs(string type, Hashtable data) {
			Type = type;
			Data = data;
		}
	
	public readonly string Type;
	public readonly Hashtable Data;

	public static GenericEventArgs Create(string type) {
		return new GenericEventArgs(type);
	}
	
	public static GenericEventArgs Create(string type, Hashtable data) {
		return new GenericEventArgs(type, data);
	}
}
