/*
 * Runs the new-skin reveal panel. ShowMenu resets it, and GetNewSkin plays a coroutine that shows
 * the result container and waits 1.4 s. The coroutine then sets the skin sprite and pops it in
 * with particles and a blinking share button, before opening the skins menu. Init caches the
 * particle system and the sprite's scale tween, so it must run first.
 */
using System.Collections;
using HeavyDutyInspector;

using UnityEngine;

public class NewSkin : MonoSingleton<NewSkin>
{
    [SerializeField]
    [Comment("Твинальфа контейнера", CommentType.Info)]
    TweenAlpha _taMainPanel;

    [SerializeField]
    GameObject _gameobjectEarnButton;

    [SerializeField]
    UIWidget _widgetResultContainer;

    [SerializeField]
    UIWidget _widgetAfterContainer;

    [SerializeField]
    UISprite _newSkinSprite;

    TweenScale _newSkinnTweenScale;

    [SerializeField]
    TweenAlpha _blinkShareButtonTweenAlpha;

    [SerializeField]
    Transform _particlesTransform;

    ParticleSystem _particleSystem;

    #region Init

    public override void Init()
    {
        base.Init();
        _particleSystem = _particlesTransform.GetComponent<ParticleSystem>();
        _newSkinnTweenScale = _newSkinSprite.GetComponent<TweenScale>();
    }

    #endregion

    #region Window

    public void ShowMenu()
    {
        SoundController.Instance.PlayClip(17, 0.7f);
        _widgetAfterContainer.alpha = 0f;
        _widgetResultContainer.alpha = 0f;
        // The blink tween is stopped here and restarted by the reveal, so the share button blinks
        // only after a skin has been shown.
        _blinkShareButtonTweenAlpha.enabled = false;
        _gameobjectEarnButton.SetActive(true);
        _taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        _taMainPanel.PlayReverse();
    }

    #endregion

    #region Rewards

    public void GetNewSkin(string skinName)
    {
        StartCoroutine(NewSkinResult(skinName));
    }

    IEnumerator NewSkinResult(string skinName)
    {
        _gameobjectEarnButton.SetActive(false);
        _widgetResultContainer.alpha = 1f;
        SoundController.Instance.PlayClip(13);

        yield return new WaitForSeconds(1.4f);

        SoundController.Instance.PlayClip(10);

        // skinName is used directly as the sprite's name in its atlas.
        _newSkinSprite.spriteName = skinName;
        _newSkinnTweenScale.ResetToBeginning();
        _newSkinnTweenScale.PlayForward();
        PartyclesRun();
        // Toggle starts the blink tween again after ShowMenu disabled it.
        _blinkShareButtonTweenAlpha.Toggle();

        // The result container is swapped for the after container in the same frame as the reveal.
        _widgetResultContainer.alpha = 0f;
        _widgetAfterContainer.alpha = 1f;

        GUIGameOver.Instance.SetInfoSkin();
        SkinManagerNGUI.Instance.OpenSkinsMenu();
    }

    public void PartyclesRun()
    {
        _particleSystem.Clear();
        _particleSystem.Play();
    }

    #endregion
}
