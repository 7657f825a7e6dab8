/*
 * Signs into Google Play Games at Start and wraps its leaderboards and achievements. The login
 * callback tells the CStartManager on the START_MANAGER object that login finished, whatever the
 * result. The UI openers sign in first when needed. Every report method returns silently while the
 * user is not authenticated, and the completion callbacks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

//new Google package
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class CGooglePlayManager : MonoBehaviour
{
    private static Action<bool> callback_ = null;
    private static Action<bool> _callback = null;

    // Use this for initialization
    void Start ()
    {
        // The platform is configured and activated before Authenticate, so Social.localUser signs
        // in through Play Games.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate(GooglePlayGamesLoginCallBack);
    }

    /// <summary>
    /// Runs after both success and failure and does not pass the result on, so the start flow
    /// continues either way. The scene needs an object tagged START_MANAGER that carries a
    /// CStartManager.
    /// </summary>
    private void GooglePlayGamesLoginCallBack(bool result)
    {
        GameObject.FindGameObjectWithTag("START_MANAGER").GetComponent<CStartManager>().LoginDone();
    }

    public void OpenLeaderBoardUI()
    {
        if (Social.localUser.authenticated == true)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            Debug.Log("Login first!");
            // If this sign-in fails, the leaderboard is simply not shown and nothing else happens.
            Social.localUser.Authenticate((success) =>
            {
                if (success == true)
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI();
                }
            });
        }
    }

    public void OpenAchievementUI()
    {
        if (Social.localUser.authenticated == true)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            Debug.Log("Login first!");
            Social.localUser.Authenticate((success) =>
            {
                if (success == true)
                {
                    PlayGamesPlatform.Instance.ShowAchievementsUI();
                }
            });
        }
    }

    public void ReportScoreNewbies(int score)
    {
        // Distances are reported unchanged. A call made while signed out is dropped, not queued
        // for later.
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportScore(score, "YOUR_LEADERBOARD_ID_EASY_SCORE", LeaderBoardScoreSetCallback);
    }

    /// <summary>
    /// Times are scaled to tenths and truncated, so 45.37 seconds is reported as 453.
    /// </summary>
    public void ReportTimeNewbies(float time)
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportScore((int)(time * 10), "YOUR_LEADERBOARD_ID_EASY_TIME", LeaderBoardScoreSetCallback);
    }

    public void ReportScoreAmateur(int score)
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportScore(score, "YOUR_LEADERBOARD_ID_NORMAL_SCORE", LeaderBoardScoreSetCallback);
    }

    public void ReportTimeAmateur(float time)
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportScore((int)(time * 10), "YOUR_LEADERBOARD_ID_NORMAL_TIME", LeaderBoardScoreSetCallback);
    }

    public void ReportScoreProfessional(int score)
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportScore(score, "YOUR_LEADERBOARD_ID_HARD_SCORE", LeaderBoardScoreSetCallback);
    }

    public void ReportTimeProfessional(float time)
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportScore((int)(time * 10), "YOUR_LEADERBOARD_ID_HARD_TIME", LeaderBoardScoreSetCallback);
    }

    //업적 - 튜토리얼 완료, 뉴비 완료, 아마추어 완료, 프로 완료, 모든 토끼 모았다, 뉴비 마스터, 아마추어 마스터, 프로 마스터, 뉴비 저지, 아마추어 저지, 프로 저지
    public void ReportProgressTutorial()
    {
        if (Social.localUser.authenticated == false) return;
        // Reporting 100.0 marks the achievement fully complete in one step.
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_TUTORIAL", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressNewbies()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_EASY", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressAmateur()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_NORMAL", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressProfessional()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_HARD", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressAllPetCollect()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_ALL_PETS", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressNewbieMaster()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_EASY_MASTER", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressAmateurMaster()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_NORMAL_MASTER", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressProfessionalMaster()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_HARD_MASTER", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressNewbieJumper()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_EASY_JUMPER", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressAmateurJumper()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_NORMAL_JUMPER", 100.0f, AchievementSetCallback);
    }

    public void ReportProgressProfessionalJumper()
    {
        if (Social.localUser.authenticated == false) return;
        PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_HARD_JUMPER", 100.0f, AchievementSetCallback);
    }

    /// <summary>
    /// Report results are ignored, so a failed submission is neither retried nor logged.
    /// </summary>
    void AchievementSetCallback(bool result)
    {
    }

    void LeaderBoardScoreSetCallback(bool result)
    {
    }
}
