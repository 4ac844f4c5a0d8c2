using UnityEngine;

/// <summary>
/// Sprites looked up by name.
/// </summary>
public class ReferenceScript : MonoBehaviour
{
	public Sprite[] sprites;

	public Sprite GetSprite(string spriteName)
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i].name == spriteName)
				return sprites[i];
		}
		return null;
	}
}
