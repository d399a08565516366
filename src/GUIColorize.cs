/*
 * Sets every sprite in its serialized list to one color; CameraController passes background
 * colors.
 */
using UnityEngine;

public class GUIColorize : MonoSingleton < GUIColorize >
{
    [SerializeField]
    private UISprite[] _sprites;

    public void ChangeColor( Color newColor )
    {
        for( int i = 0; i < _sprites.Length; i++ )
        {
            _sprites[i].color = newColor;
        }     
    }
}
