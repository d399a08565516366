using UnityEngine;

/// <summary>
/// Leaderboard through Unity's Social API. The test build reports to the test board of URLS.
/// </summary>
public class SocialController : MonoSingleton<SocialController>
{
    public void SubmitScore(int score)
    {
        Social.ReportScore(score, GetLeaderboardId(), delegate(bool success)
        {
            Debug.Log(string.Format("SocialController: score {0} reported: {1}", score, success));
        });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    string GetLeaderboardId()
    {
        if (GameController.Instance._testBuild)
            return URLS.Instance.GOOPLEPLAY_LEADERBOARD_TEST;

        return URLS.Instance.GOOPLEPLAY_LEADERBOARD;
    }
}
