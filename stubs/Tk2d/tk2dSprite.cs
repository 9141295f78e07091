// Stand-in for the 2D toolkit's tk2dSprite (a plug-in that can't be had here): a sprite id among
// the sprite names it holds, a scale and a colour. It draws nothing.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	/// <summary>
	/// The names of the sprites of its collection; a sprite's id is its index here.
	/// </summary>
	public string[] spriteNames;

	public int spriteId;

	public Vector3 scale = new Vector3(1, 1, 1);

	public Color color = Color.white;

	public void SetSpriteIdByName(string name)
	{
		int id = Array.IndexOf(spriteNames, name);
		if (id < 0)
		{
			Debug.LogError("Sprite \"" + name + "\" not found in the collection", this);
			return;
		}
		spriteId = id;
	}
}
