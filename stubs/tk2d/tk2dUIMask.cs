// Replacement for 2D Toolkit's tk2dUIMask: keeps its size and anchor; there is nothing to draw.
using UnityEngine;

public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1f, 1f);

	public tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.MiddleCenter;

	/// <summary>
	/// Rebuilds the mask mesh in tk2d; here there is no mesh, so nothing happens.
	/// </summary>
	public void Build()
	{
	}
}
