using UnityEngine;

/// <summary>
/// Button and item sprites by name, from Resources/Sprites.
/// </summary>
public static class SourcesSprite
{
	public static Sprite _mSourceSprites(string name)
	{
		return Resources.Load<Sprite>("Sprites/" + name);
	}
}
