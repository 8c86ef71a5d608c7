// Stand-in for 2D Toolkit (tk2d): plain sprite, clipped sprite and text mesh components that hold
// what the scripts set; nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	/// <summary>The sprite names, set by the scene.</summary>
	public string[] spriteNames = new string[0];
	public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dSprite : Component
{
	public Color color = new Color(1, 1, 1, 1);
	public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();
	public int spriteId;
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
}

public class tk2dClippedSprite : Component
{
	public Color color = new Color(1, 1, 1, 1);
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : Component
{
	public string text = "";
}
