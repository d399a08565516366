// Replacement for 2D Toolkit's tk2dSprite: a plain tk2dBaseSprite.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}
