/*
 * Decides at game over whether to offer the connect prompt, using a countdown kept in saved data,
 * and shows or hides that prompt. Both buttons close it through HideMenu, which also resets the
 * game-over screen.
 */
using HeavyDutyInspector;

using UnityEngine;

public class FacobookConnect : MonoSingleton<FacobookConnect>
{
    [SerializeField]
    [Comment("Скрипт обрабатывает события подключения к фейсбуку в геймовере", CommentType.None)]
    TweenAlpha _taMain;

    [SerializeField]
    int _currentRun;

    [SerializeField]
    int _firstConnect = 10;

    [SerializeField]
    int _connectTimer = 50;

    #region Init

    public override void Init()
    {
        base.Init();
    }

    #endregion

    #region Clength

    /// <summary>
    /// Once FacebookConnect is saved as 1, this returns false every time. Otherwise each call
    /// lowers the stored counter by one. A stored 5 becomes 4 and returns false. A stored 1 reaches
    /// 0, the counter is reset to _connectTimer (50) and the call returns true.
    /// </summary>
    public bool CheckFBConnect()
    {
        if (SavingData.GetData("FacebookConnect") == 1)
        {
            return false;
        }

        _currentRun = SavingData.GetData("FacebookCounter", _firstConnect);
        _currentRun--;

        if (_currentRun <= 0)
        {
            SavingData.SetData("FacebookCounter", _connectTimer);
            return true;
        }

        SavingData.SetData("FacebookCounter", _currentRun);

        return false;
    }

    #endregion

    #region Windows

    public void ShowMenu()
    {
        _taMain.PlayForward();
    }

    public void HideMenu()
    {
        _taMain.PlayReverse();
        GUIController.Instance.OnResetAfterGameOver();
    }

    #endregion

    #region Event Handlers
    public void OnFacebookConnect()
    {
        FacebookController.Instance.Connect();
        HideMenu();
    }

    public void OnCancel()
    {
        HideMenu();
    }
    #endregion
}
