/*
 * Drives the same share panel without coins: after the share callback, RewardShareAction hides the
 * caption and brings the share texture back a quarter second later. GetFastShareReward starts the
 * share without hiding the texture and chooses the last ShowShare flag from the clicked button's
 * name.
 */
using UnityEngine;
using System.Collections;

public class ShareSimple : MonoSingleton<ShareSimple>
{
    [SerializeField]
    [HeavyDutyInspector.Comment("Твинальфа контейнера", HeavyDutyInspector.CommentType.Info)]
    private TweenAlpha _taMainPanel;
    [SerializeField]
    private GameObject _gameobjectShareTexture;
    [SerializeField]
    private GameObject _gameobjectCaptionTexture;

    public override void Init()
    {
        base.Init();
    }

    public void ShowMenu()
    {
        _gameobjectShareTexture.SetActive(true);
        _gameobjectCaptionTexture.SetActive(true);
        _taMainPanel.PlayForward();
    }

    public void HideMenu()
    {
        _taMainPanel.PlayReverse();
    }

    public void GetShareReward()
    {
        MonoSingleton<AdsController>.Instance.KetchappSquareHide();
        _gameobjectShareTexture.SetActive(false);
        MonoSingleton<ShareController>.Instance.ShowShare(RewardShare, false, true);
    }

    public void GetFastShareReward()
    {
        MonoSingleton<AdsController>.Instance.KetchappSquareHide();
        // UIButton.current is the button being clicked, so this must run as a click handler; only
        // "Btn_ShareNewSkin" passes false as the third argument.
        if (UIButton.current.name != "Btn_ShareNewSkin")
            MonoSingleton<ShareController>.Instance.ShowShare(RewardShare, true, true);
        else
            MonoSingleton<ShareController>.Instance.ShowShare(RewardShare, true, false);
    }

    private void RewardShare(bool reward)
    {
        StartCoroutine(RewardShareAction());
    }

    private IEnumerator RewardShareAction()
    {
        _gameobjectCaptionTexture.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        _gameobjectShareTexture.SetActive(true);
    }
}
