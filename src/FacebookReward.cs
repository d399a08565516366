/*
 * Runs the reward panel shown for connecting through FacebookController. ShowMenu resets the panel
 * and writes the reward amount into its labels. FBConnectReward calls Connect, and
 * AfterFBConnectReward takes the outcome as a bool. On success, a coroutine plays two sound clips
 * 1.4 s apart, fires the particles, pops the amount label and then credits _faceboocRewardValue
 * coins. The particle system is looked up once in Init, so Init must run before PartyclesRun.
 */
using System.Collections;
using HeavyDutyInspector;

using UnityEngine;

public class FacebookReward : MonoSingleton<FacebookReward>
{
    [SerializeField]
    [Comment("Твинальфа контейнера", CommentType.Info)]
    TweenAlpha _taMainPanel;

    [SerializeField]
    GameObject _gameobjectEarnButton;

    [SerializeField]
    UILabel _labelBeforePrice;

    [SerializeField]
    UILabel _labelAfterPrice;

    [SerializeField]
    UIWidget _widgetAfterContainer;

    /// <summary>
    /// Coins credited on success. ShowMenu writes it as "+N" into both labels, so the default gives
    /// "+100".
    /// </summary>
    [SerializeField]
    int _faceboocRewardValue = 100;

    [SerializeField]
    Transform _particlesTransform;

    ParticleSystem _particleSystem;

    #region Init

    public override void Init()
    {
        base.Init();
        _particleSystem = _particlesTransform.GetComponent<ParticleSystem>();
    }

    #endregion

    #region Window

    public void ShowMenu()
    {
        // Both 'after' visuals start hidden each time the panel opens, which undoes anything a
        // previous reward run left visible.
        _labelAfterPrice.alpha = 0f;
        _widgetAfterContainer.alpha = 0f;

        _labelAfterPrice.text = _labelBeforePrice.text = string.Format("+{0}", _faceboocRewardValue);
        _gameobjectEarnButton.SetActive(true);
        _taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        _taMainPanel.PlayReverse();
    }

    #endregion

    #region Rewards

    public void FBConnectReward()
    {
        FacebookController.Instance.Connect();
        GUIController.Instance.OnResetAfterGameOver();
    }

    public void AfterFBConnectReward(bool reward)
    {
        // The earn button is hidden whatever the outcome, so another attempt needs ShowMenu to run
        // again.
        _gameobjectEarnButton.SetActive(false);

        if (reward)
        {
            StartCoroutine(FBConnectRewardAction());
        }
    }

    IEnumerator FBConnectRewardAction()
    {
        _widgetAfterContainer.alpha = 1f;
        SoundController.Instance.PlayClip(13);

        yield return new WaitForSeconds(1.4f);

        SoundController.Instance.PlayClip(14);

        PartyclesRun();

        _widgetAfterContainer.alpha = 0f;

        _labelAfterPrice.alpha = 1f;
        // Rewinding before PlayForward makes the scale and alpha pop replay from their start on
        // each reward, instead of staying at their end values.
        _labelAfterPrice.GetComponent<TweenScale>().ResetToBeginning();
        _labelAfterPrice.GetComponent<TweenScale>().PlayForward();
        _labelAfterPrice.GetComponent<TweenAlpha>().ResetToBeginning();
        _labelAfterPrice.GetComponent<TweenAlpha>().PlayForward();

        yield return new WaitForSeconds(0.2f);

        // Coins are added 0.2 s after the label pop starts.
        GUIController.Instance.AddCoins(_faceboocRewardValue, false);
        GUIGameOver.Instance.SetInfoSkin();
    }

    public void PartyclesRun()
    {
        _particleSystem.Clear();
        _particleSystem.Play();
    }

    #endregion
}
