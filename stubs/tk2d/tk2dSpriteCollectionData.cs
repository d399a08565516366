// Replacement for 2D Toolkit's tk2dSpriteCollectionData: only the type is named (tk2dRuntime.ISpriteCollectionForceBuild).
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
