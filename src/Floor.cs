/*
 * Animates one pooled road segment through its life. Spawn places, rotates and tints it, then
 * grows the segment, its gradient strips, back strip and optional coin hole with scale tweens.
 * ChangeColorGradientAppearance retints a live floor. Despawn either fades the floor out or, on
 * game over, goes straight to PostDewpawn, which parks it, returns it to pool 0 and removes it
 * through WorldManager. Colors are ColorManager palette indices, and coins come from pool 2.
 */
using System;
using UnityEngine;
using System.Collections;
using HeavyDutyInspector;

public class Floor : MonoBehaviour {
    [SerializeField]
    Color _floorColor;
    [Comment("Класс монеты, которая находится в данной дороге", CommentType.Info,0)]
    public Coin _coin;

    Transform _transform;
    tk2dSprite _sprite;
    TweenScale2dtk _tweenScale;
    TweenAlphatk2d _tweenAlpha;
    TweenColortk2d _tweenColor;
    int _index;
    int _width;
    int _length;
    int _direction;

    GameObject _gradientGO;
    tk2dSprite _gradientSprite;
    TweenAlphatk2d _gradientTweenAlpha;
    TweenScale2dtk _gradienTweenScale;
    GameObject _gradientAppearanceGO;
    tk2dSprite _gradientAppearanceSprite;
    TweenAlphatk2d _gradientAppearanceTweenAlpha;
    TweenScale2dtk _gradienAppearanceTweenScale;
    bool _gradientIsShow;

    GameObject _backGameObject;
    tk2dSprite _backSprite;
    TweenScale2dtk _backSpriteTweenScale;
    TweenColortk2d _backSpriteTweenColor;

    bool _isCoinHole;
    Transform _coinHole;
    tk2dSprite _coinHoleSprite;
    TweenScale2dtk _coinHoleTweenScale;
    TweenColortk2d _coinHoleTweColor;
    bool _isGameOver;

    [SerializeField]
    [Comment("Смещение монеты внутри углубления", CommentType.Info, 0)]
    float _coinShiftInHole = 2;
    [SerializeField]
    [Comment("Размер углубления для монеты", CommentType.Info, 0)]
    float _coinHoleSize = 3F;
    Vector3 _coinPosition;
    /// <summary>
    /// Shared by all floors: each floor's Start sets it at random, and each spawned coin flips it.
    /// </summary>
    public static bool _shiftOnRoad;
    bool _toDespawn;


    public int Index
    {
        get { return _index; }
    }

    /// <summary>
    /// Palette index used to pick the previous color for the gradient strips; the sprite's own tint
    /// comes from the separate floorColor argument of Spawn.
    /// </summary>
    public int Color { get; set; }

    public Transform FloorTransform
    {
        get { return _transform; }
    }

    public int Direction
    {
        get { return _direction; }
    }

    public int Width
    {
        get { return _width; }
    }

    public int Length
    {
        get { return _length; }
    }

    private void Start()
    {
        _shiftOnRoad = UnityEngine.Random.Range(0, 100) > 50;
        Initialize();
    }

    /// <summary>
    /// Finds components by child order, so the prefab must keep the gradient as child 0, the
    /// appearance gradient as the first child of child 1, the back strip as child 2 and the coin
    /// hole as child 3. Also sets the coin hole to grow to _coinHoleSize on both axes.
    /// </summary>
    void Initialize()
    {
        _transform = transform;
        _sprite = _transform.GetComponent<tk2dSprite>();
        _tweenScale = _transform.GetComponent<TweenScale2dtk>();
        _tweenAlpha = _transform.GetComponent<TweenAlphatk2d>();
        _tweenColor = _transform.GetComponent<TweenColortk2d>();
        _gradientGO = _transform.GetChild(0).gameObject;
        _gradientSprite = _gradientGO.GetComponent<tk2dSprite>();
        _gradientTweenAlpha = _gradientSprite.GetComponent<TweenAlphatk2d>();
        _gradienTweenScale = _gradientSprite.GetComponent<TweenScale2dtk>();
        _gradientAppearanceGO = _transform.GetChild(1).GetChild(0).gameObject;
        _gradientAppearanceSprite = _gradientAppearanceGO.GetComponent<tk2dSprite>();
        _gradientAppearanceTweenAlpha = _gradientAppearanceGO.GetComponent<TweenAlphatk2d>();
        _gradienAppearanceTweenScale = _gradientAppearanceGO.GetComponent<TweenScale2dtk>();

        _backGameObject = _transform.GetChild(2).gameObject;
        _backSprite = _backGameObject.GetComponent<tk2dSprite>();
        _backSpriteTweenScale = _backSprite.GetComponent<TweenScale2dtk>();
        _backSpriteTweenColor = _backSprite.GetComponent<TweenColortk2d>();

        _coinHole = _transform.GetChild(3);
        _coinHoleSprite = _coinHole.GetComponent<tk2dSprite>();
        _coinHoleTweenScale = _coinHole.GetComponent<TweenScale2dtk>();
        _coinHoleTweColor = _coinHole.GetComponent<TweenColortk2d>();
        _coinHoleTweenScale.to = new Vector3(_coinHoleSize, _coinHoleSize, 1);
    }
    
    public void Spawn(int index, Vector3 position, int direction, Vector3 scale, int color, int floorColor, bool showGradient, bool coin)
    {
        // Spawn can reach a pooled floor before its Start has run, so the components are found
        // here when needed.
        if (_transform == null)
        {
            Initialize();
        }
        _direction = direction;
        _width = (int)scale.x;
        _length = (int)scale.y;
        _transform.localPosition = position;
        // Rotate adds to the current rotation, so the result is 90 * direction degrees only when
        // the rotation was reset first, as PostDewpawn does.
        transform.Rotate(0, 0, 90 * direction);
        _sprite.scale = scale;
        Color = color;
        _sprite.color = ColorManager.Instance._floorColors[floorColor];
        _index = index;
        // The floor grows along its length: a scale of (3, 10, 1) tweens from (3, 0, 1) to (3, 10,
        // 1), after a delay equal to the appearance gradient's fade duration.
        _tweenScale.from = _tweenScale.to = scale;
        _tweenScale.from.y = 0;
        _tweenScale.delay = _gradientAppearanceTweenAlpha.duration;
        _tweenScale.ResetToBeginning();
        _tweenScale.PlayForward();

        _gradientIsShow = showGradient;
        if (_gradientIsShow)
        {
            _gradientGO.SetActive(true);

            // Takes the previous palette color and wraps color 0 to the last floor color; with
            // four floor colors, color 0 picks index 3.
            if (color - 1 >= 0)
            {
                _gradientSprite.color = ColorManager.Instance._floorColors[color - 1];
            }
            else
            {
                _gradientSprite.color = ColorManager.Instance._floorColors[ColorManager.Instance._floorColors.Length - 1];
            }
            _gradienTweenScale.from = _gradienTweenScale.to = scale;
            _gradienTweenScale.from.y = 0;
            // The gradient height is 1.5% of the floor length, so a length of 10 gives 0.15.
            _gradienTweenScale.to.y = scale.y * 0.015f;
            _gradienTweenScale.delay = _gradientAppearanceTweenAlpha.duration;
            _gradienTweenScale.ResetToBeginning();
            _gradienTweenScale.PlayForward();
        }
        _gradientAppearanceGO.SetActive(true);
        // With a gradient, the appearance strip takes the previous background color; without one,
        // it takes the background color at this floor's own index.
        if (showGradient)
        {
            if (color - 1 >= 0)
            {
                _gradientAppearanceSprite.color = ColorManager.Instance._backgroundColors[color - 1];
            }
            else
            {
                _gradientAppearanceSprite.color = ColorManager.Instance._backgroundColors[ColorManager.Instance._floorColors.Length - 1];
            }
        }
        else
        {
            _gradientAppearanceSprite.color = ColorManager.Instance._backgroundColors[color];
        }
        _gradienAppearanceTweenScale.from = _gradienAppearanceTweenScale.to = scale;
        _gradienAppearanceTweenScale.from.y = 0;
        _gradienAppearanceTweenScale.to.y = scale.y * 0.5F * 0.015f;
        _gradienAppearanceTweenScale.delay = _gradientAppearanceTweenAlpha.duration;
        _gradienAppearanceTweenScale.ResetToBeginning();
        _gradienAppearanceTweenScale.PlayForward();

        if (coin)
            SpawnCoin();

        // The back strip grows from height 0 to 1 at the floor's width. It shares the floor's tint
        // with the coin hole.
        _backSpriteTweenScale.from = _backSpriteTweenScale.to = new Vector3(_width, 1, 1);
        _backSpriteTweenScale.from.y = 0;
        _backGameObject.SetActive(true);
        _backSprite.color = _coinHoleSprite.color = _sprite.color;
        _backSpriteTweenScale.ResetToBeginning();
        _backSpriteTweenScale.PlayForward();
    }

    public void Despawn(bool gameOver = false)
    {
        // These flags tell ChangeColorGradientAppearance that the floor is fading, so it keeps the
        // current alpha while retinting.
        _toDespawn = true;
        _isGameOver = gameOver;

        // A normal despawn fades the floor, shrinks the coin hole and hides the back strip after
        // the fade delay. Game over skips the fade and recycles the floor at once.
        if (!gameOver)
        {
            if (_coin != null)
                DespawnCoin();
            _coinHoleTweenScale.PlayReverse();
            _tweenAlpha.ResetToBeginning();
            _tweenAlpha.PlayForward();

            StartCoroutine(BeforeToAlpha());

            if (_gradientIsShow)
            {
                _gradientTweenAlpha.ResetToBeginning();
                _gradientTweenAlpha.PlayForward();
            }
        }
        else
        {
            if (_coin != null)
                DespawnCoin();

            PostDewpawn();
        }
    }

    public void PostDewpawn()
    {
        _toDespawn = false;
        _isGameOver = false;

        _index = 0;

        // Detaches the floor, clears its rotation and parks it far away before it goes back to
        // pool 0, so the next Spawn starts from identity rotation.
        _transform.parent = null;
        _transform.rotation = Quaternion.identity;
        _transform.position = new Vector3(1000, 1000, 1000);
        _tweenColor.enabled = false;

        PoolCollection.GetPool(0).FreeElement(_transform);
        if (_gradientIsShow)
        {
            _gradientGO.SetActive(false);
            _gradientIsShow = false;
        }

        _gradientAppearanceGO.SetActive(false);

        WorldManager.Instance.RemoveFloorFromListDelete(this);

        _coinHoleTweenScale.PlayReverse();
    }

    IEnumerator BeforeToAlpha()
    {
        // Waits for the alpha tween's delay, then hides the back strip.
        yield return new WaitForSeconds(_tweenAlpha.delay);
        _backGameObject.SetActive(false);

        if (_tweenColor.enabled)
        {
            // The expression reduces to tweenFactor, so a color tween already running ends at the
            // alpha it has reached: a factor of 0.4 gives a target alpha of 0.4.
            _tweenColor.to.a = 1 - (1 - _tweenColor.tweenFactor);
        }
    }

    public void HideGradientAppearance()
    {
        _gradientAppearanceTweenAlpha.ResetToBeginning();
        _gradientAppearanceTweenAlpha.PlayForward();
    }

    public void ChangeColorGradientAppearance(int color)
    {
        if (_transform == null)
        {
            Initialize();
        }

        // The floor, back strip and coin hole all tween from the floor's current color to the new
        // palette color.
        _tweenColor.from = _backSpriteTweenColor.from = _coinHoleTweColor.from = _sprite.color;
        _tweenColor.to = _backSpriteTweenColor.to = _coinHoleTweColor.to = ColorManager.Instance._floorColors[color];
        
        if (_isGameOver || _toDespawn)
        {
            // While fading, the color tween starts at the current alpha and targets that alpha
            // minus one: an alpha of 0.6 tweens from 0.6 to -0.4.
            if (_tweenAlpha.value < 1)
            {
                _tweenColor.from.a = _tweenAlpha.value;
                _tweenColor.to.a = _tweenAlpha.value - 1;
            }
        }
        
        _tweenColor.ResetToBeginning();
        _tweenColor.PlayForward();
        _backSpriteTweenColor.ResetToBeginning();
        _backSpriteTweenColor.PlayForward();

        _coinHoleTweColor.ResetToBeginning();
        _coinHoleTweColor.PlayForward();
    }

    void SpawnCoin()
    {
        // With _shiftOnRoad false, Width 3 and Length 10, the hole sits at (-0.15, 0.35) turned
        // -135 degrees, and with the default shift of 2 the coin sits at x -2.15. When true, this
        // mirrors to x 0.15, 45 degrees and a coin at x 2.15.
        _coinHole.localPosition = new Vector3(Width * (!_shiftOnRoad ? -0.05F : 0.05F), Length * 0.035F, -0.11F);
        _coinHole.localRotation = Quaternion.Euler(new Vector3(0, 0, !_shiftOnRoad ? -135F : 45F));
        _coinPosition = new Vector3(Width * (!_shiftOnRoad ? -0.05F : 0.05F) - (!_shiftOnRoad ? _coinShiftInHole : -_coinShiftInHole), Length * 0.035F, -0.11F);
        _coinHoleTweenScale.PlayForward();
        _coin = (Coin)PoolCollection.GetPool(2).GetElement()._script;
        _coin.Spawn(_transform, _coinPosition);
        _isCoinHole = true;

        // Flipped so that the next coin spawned by any floor goes to the other side.
        _shiftOnRoad = !_shiftOnRoad;
    }

    void DespawnCoin()
    {
        // The coin despawns through its own DespawnFromFloor. Clearing the reference makes the
        // null checks in Despawn skip it afterwards.
        _coin.GetComponent<Coin>().DespawnFromFloor();
        _coin = null;
    }
}
