/*
 * Keeps a background layer near the camera while EnableBackground has switched it on and the game
 * state is Game. Each physics step checks the background's offset from the camera on each axis.
 * Once an offset passes the shift scale, the background moves one shift step back toward the
 * camera. PrepareBackground puts the background back at the origin.
 */
using HeavyDutyInspector;
using UnityEngine;

public class BackgroundManager : MonoSingleton<BackgroundManager>
{
    bool _enableBackground;
    [SerializeField]
    Transform _backgroundTransform;
    [SerializeField]
    Transform _cameraTransform;
    [SerializeField, ReorderableArray(true)]
    GameObject[] _backgroundGameObjects;
    [SerializeField]
    float _shiftScaleX = 5.75f;
    [SerializeField]
    float _shiftScaleY = 5.35F;

    private void FixedUpdate()
    {
        if (_enableBackground && GameController.Instance.GameState == EGameState.Game)
        {
            // With the default 5.75, a background at x 0 and a camera at x 6 give -6, which is
            // below -5.75, so the background moves to x 5.75. Each axis moves at most one step per
            // call.
            if (_backgroundTransform.position.x - _cameraTransform.position.x < -_shiftScaleX)
            {
                _backgroundTransform.position += new Vector3(_shiftScaleX, 0, 0);
            }
            else if (_backgroundTransform.position.x - _cameraTransform.position.x > _shiftScaleX)
            {
                _backgroundTransform.position -= new Vector3(_shiftScaleX, 0, 0);
            }

            if (_backgroundTransform.position.y - _cameraTransform.position.y < -_shiftScaleY)
            {
                _backgroundTransform.position += new Vector3(0, _shiftScaleY, 0);
            }
            else if (_backgroundTransform.position.y - _cameraTransform.position.y > _shiftScaleY)
            {
                _backgroundTransform.position -= new Vector3(0, _shiftScaleY, 0);
            }
        }
    }

    public void PrepareBackground()
    {
        _backgroundTransform.position = Vector3.zero;
    }

    public void EnableBackground(bool state)
    {
        _enableBackground = state;
        _backgroundTransform.gameObject.SetActive(state);
        foreach (var go in _backgroundGameObjects)
        {
            go.SetActive(state);
        }
    }
}
