/*
 * Pooled coin pickup. Spawn attaches it to a parent at an offset and scales it in. Drag either
 * flies it toward the camera before adding a coin, or adds it at once when
 * SkinManagerNGUI.Instance.OpenAllSkins() returns true. Both paths end in Despawn, which hands it
 * back to pool 2.
 */
using HeavyDutyInspector;
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour
{

    /// <summary>
    /// Ссылка на трансформ
    /// </summary>
    private Transform _transform;
    private Transform _parent;

    private TweenPosition _tweenPosition;
    private TweenScale2dtk _tweenScale;

    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        _transform = transform;
        _tweenPosition = _transform.GetComponent<TweenPosition>();
        _tweenScale = _transform.GetComponent<TweenScale2dtk>();
    }

    public void Spawn(Transform parent, Vector3 position)
    {
        tag = "Coin";
        // A pooled coin can be spawned before Start has run, so its references are fetched here if
        // they are still missing.
        if (_transform == null)
        {
            Initialize();
        }
        _transform.parent = parent;
        _transform.localPosition = Vector3.zero;
        // The offset is applied in the parent's rotated frame, and then the coin's own rotation is
        // reset to identity.
        _transform.rotation = parent.rotation;
        _transform.Translate(position);
        _transform.rotation = Quaternion.identity;

        _tweenScale.PlayForward();
    }

    public void Drag()
    {
        // Clears the owning Floor's _coin field before the coin is moved under another parent.
        _transform.parent.GetComponent<Floor>()._coin = null;

        if (!SkinManagerNGUI.Instance.OpenAllSkins())
        {
            StartCoroutine(DragEffect());
        }
        else
        {
            SoundController.Instance.PlayClip(8);
            GUIController.Instance.UpdateScoreFromCoin();
            GUIController.Instance.AddCoins(1, true);
            Despawn();
        }
    }

    private IEnumerator DragEffect()
    {
        SoundController.Instance.PlayClip(8);
        // Under the camera, the tween runs in camera-local space and the coin moves with the view;
        // z of -2 sets its depth there.
        _transform.parent = CameraController.Instance.transform;

        _tweenPosition.from = _transform.localPosition;
        _tweenPosition.from.z = -2;
        _tweenPosition.ResetToBeginning();
        _tweenPosition.PlayForward();

        GUIController.Instance.UpdateScoreFromCoin();
        yield return new WaitForSeconds(_tweenPosition.duration);
        GUIController.Instance.AddCoins(1, true);
        Despawn();
    }

    public void DespawnFromFloor()
    {
        _tweenScale.PlayReverse();
        // Despawn waits until the reverse scale tween's delay plus its duration have passed.
        Invoke("Despawn", _tweenScale.delay + _tweenScale.duration);
    }

    private void Despawn()
    {
        _tweenScale.PlayReverse();

        _transform.parent = null;
        // Moves the coin far out of view before it goes back to the pool.
        _transform.localPosition = new Vector3(1000, 1000, 1000);
        PoolCollection.GetPool(2).FreeElement(_transform);
    }

}
