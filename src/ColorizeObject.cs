/*
 * Flashes the attached tk2dSprite through the _flicker colors, one every _delay seconds, and
 * replays the full sequence the requested number of times, in a coroutine started and stopped by
 * name.
 */
using UnityEngine;
using System.Collections;

public class ColorizeObject : MonoBehaviour
{
    [SerializeField]
    float _delay = 0.2f;

    public Color[] _flicker;

    tk2dSprite _sprite;
    int _counterRepeat;

    public void StartColorCoroutine(int countRepeat)
    {
        _counterRepeat = countRepeat;
        StartCoroutine("SetColorFlicker");
    }

    public void StopColorCoroutine()
    {
        StopCoroutine("SetColorFlicker");
    }

    IEnumerator SetColorFlicker() 
    {
        if (_sprite == null)
            _sprite = GetComponent<tk2dSprite>();

        int counter = 0;
        int counterMax = _flicker.Length;

        while (_counterRepeat > 0)
        {
            _sprite.color = _flicker[counter];

            counter++;
            // A repeat is used up only after the last color shows, so countRepeat 2 with three
            // colors gives six color changes.
            if (counter >= counterMax)
            {
                counter = 0;
                _counterRepeat--;
            }
            yield return new WaitForSeconds(_delay);
        }
    }

}
