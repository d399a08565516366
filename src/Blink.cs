/*
 * Makes the object blink by flipping its MeshRenderer on and off every _delay seconds through
 * InvokeRepeating, and shows it again when stopped; with runOnStart set, blinking starts from both
 * Awake and OnEnable.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
    [SerializeField]
    private bool runOnStart;

    [SerializeField]
    private float _delay=0.1f;

    private MeshRenderer _cachedRenderer;

    private void Awake()
    {
        _cachedRenderer = GetComponent < MeshRenderer >();
        if ( runOnStart )
        {
            StartBlink();
        }
    }

    void OnEnable()
    {
        _cachedRenderer = GetComponent < MeshRenderer >();
        if( runOnStart )
        {
            StartBlink();
        }
    }

    public void StartBlink()
    {
        StartBlink( 0f );
    }

    public void StartBlink( float delay )
    {
        // The IsInvoking guard keeps Awake followed by OnEnable from scheduling a second,
        // overlapping repeat.
        if( !IsInvoking() )
        {
            InvokeRepeating( "BlinkMethod",delay,_delay );
        }
    }

    public void StopBlink()
    {
        CancelInvoke();
        if( _cachedRenderer == null)
        {
            _cachedRenderer = GetComponent < MeshRenderer >();
        }
        // The renderer is left visible, whichever state the toggle stopped in.
        _cachedRenderer.enabled = true;
    }

    private void BlinkMethod()
    {
        _cachedRenderer.enabled = !_cachedRenderer.enabled;
    }
}
