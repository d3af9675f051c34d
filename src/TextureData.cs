/*
 * A serializable pair of a name and a texture, so Unity can store lists of it on components.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureData {
	public string name;
	public Texture texture;
}
