// Replacement for 2D Toolkit's tk2dBaseSprite: a sprite's colour and scale, and the anchor enum.
using UnityEngine;

/// <summary>
/// Holds a sprite's colour and scale; draws nothing. The placeholder sprite is 0.1 x 0.1 world
/// units at scale 1, centred on the object, with a transparent rim: its trimmed bounds, which
/// size a BoxCollider2D on the same GameObject on Awake and whenever scale is set, are
/// (scale.x * 0.095, scale.y * 0.095).
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	[SerializeField]
	Color _color = Color.white;

	[SerializeField]
	Vector3 _scale = Vector3.one;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set
		{
			_scale = value;
			UpdateCollider();
		}
	}

	// Protected, not private, so reflection on tk2dSprite finds it too.
	protected void Awake()
	{
		UpdateCollider();
	}

	void UpdateCollider()
	{
		BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
		if (boxCollider != null)
		{
			boxCollider.size = new Vector2(_scale.x * 0.095f, _scale.y * 0.095f);
		}
	}
}
