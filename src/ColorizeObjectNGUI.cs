/*
 * Cycles a UISprite's color on a coroutine, one color every _delay seconds. It steps through the
 * local _flicker colors, or through ColorManager's shared flicker palette when that array is
 * empty. _state records that cycling was requested, so OnEnable starts it again after the object
 * is re-enabled. StopColorCoroutine halts both coroutines and sets the sprite to white.
 */
using UnityEngine;
using System.Collections;
using HeavyDutyInspector;

public class ColorizeObjectNGUI : MonoBehaviour
{
    [SerializeField]
    private bool _runOnStart;

    [ReorderableArray]
    [SerializeField]
    public Color[] _flicker;
    [SerializeField]
    private float _delay = 0.2f;

    private UISprite _sprite;
    private bool _state;

    void OnEnable()
    {
        if (_runOnStart || _state)
        {
            StartColorCoroutine();
        }
    }

    public void StartColorCoroutine()
    {
        if (_flicker.Length > 0)
        {
            // The coroutine is started by name so that StopCoroutine with the same string can stop
            // it.
            StartCoroutine("SetColorFlicker");    
        }
        else
        {
            StartCoroutine("SetColor");        
        }
        _state = true;
    }

    public void StopColorCoroutine()
    {
        StopCoroutine("SetColorFlicker");
        StopCoroutine("SetColor");
        _state = false;
        // The sprite is looked up here as well, because Stop may be called before either coroutine
        // has run.
        if (_sprite == null)
        {
            _sprite = GetComponent < UISprite >();
        }
        _sprite.color = Color.white;
    }

    private IEnumerator SetColor()
    {
        if (_sprite == null)
        {
            _sprite = GetComponent < UISprite >();
        }
        int counter = 0;
        int counterMax = ColorManager.Instance._flicker.Length;

        while ( true )
        {
            _sprite.color = ColorManager.Instance._flicker[ counter ];
            counter++;
            // Wraps the index; with three colors the order is 0, 1, 2, 0.
            if ( counter >= counterMax )
            {
                counter = 0;
            }

            yield return new WaitForSeconds(_delay);
        }
    }

    private IEnumerator SetColorFlicker()
    {
        if( _sprite == null )
        {
            _sprite = GetComponent < UISprite >();
        }
        int counter = 0;
        int counterMax = _flicker.Length;

        while( true )
        {
            _sprite.color = _flicker[counter];
            counter++;
            if( counter >= counterMax )
            {
                counter = 0;
            }

            yield return new WaitForSeconds( _delay );
        }
    }
}
