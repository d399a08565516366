using UnityEngine;

public class GUIComboSystem 
    : MonoSingleton < GUIComboSystem >
{
    /// <summary>
    /// Спрайты комбо
    /// </summary>
    [SerializeField]
    private UISprite[] _checks;
    /// <summary>
    /// Твинальфы комбо спрайтов
    /// </summary>
    private TweenAlpha[] _tweenAlphas;

    /// <summary>
    /// Инициализация и получение компонентов твина
    /// </summary>
    public override void Init()
    {
        base.Init();
        // One TweenAlpha is stored per check at the same index, so every check sprite needs that
        // component.
        _tweenAlphas = new TweenAlpha[_checks.Length];
        for ( int i = 0; i < _checks.Length; i++ )
        {
            _tweenAlphas[ i ] = _checks[ i ].GetComponent < TweenAlpha >();
        }
    }

    /// <summary>
    /// Сброс спрайтов комбо
    /// </summary>
    public void Reset()
    {
        for( int i = 0; i < _checks.Length; i++ )
        {
            _checks[ i ].spriteName = "PointU";
        }
    }

    /// <summary>
    /// Замена сэпрайтов и показ комбо
    /// </summary>
    public void ShowCombo()
    {
        for( int i = 0; i < _checks.Length; i++ )
        {
            // ShowCombo resets every mark to PointU before fading in, so marks from an earlier
            // combo do not show.
            _checks[i].spriteName = "PointU";
            _tweenAlphas[i].PlayForward();
        }
    }

    /// <summary>
    /// Скрытие комбо
    /// </summary>
    public void HideCombo()
    {
        for( int i = 0; i < _tweenAlphas.Length; i++ )
        {
            // Fading out leaves the sprite names unchanged. Reset or ShowCombo sets them back.
            _tweenAlphas[ i ].PlayReverse();
        }
    }
    /// <summary>
    /// Вызвать когда сработал комбо прокик
    /// </summary>
    /// <param name="number"></param>
    public void Check( int number )
    {
        // Number must be from 0 to the number of checks minus one.
        _checks[ number ].spriteName = "PointC";
    }
}
