using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Templete utility to call Leaderboards and achievements in GameCenter and PlayGames.
/// This class will contains all the functions that sends values to leaderboards and achievements 
/// Finally just attach this script to a prefab and drag it into the launch scene 
/// 1. Import this script 
/// 2. Attach this script to a prefab ie, attach this script to a prefab 
/// 3. Declare GameCenterUtility in the first scene this is an empty prefab without any children
/// </summary>
public class TempleteUtilityLeaderboardsAndAchievements : MonoBehaviour
{
    public static void AuthenticatePlayerForLeaderboardsAndAchievements()
    {
        // The result is only logged. Other methods check Social.localUser.authenticated instead of
        // relying on this callback.
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("Authenticate Player To GooglePlayGames Success: " + success);
        });
    }

    public static void LoadLeaderboards()
    {
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            
            Social.ShowLeaderboardUI();
        }
    }

    public static string GetUserName()
    {
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            return Social.localUser.userName;
        }
        // A player who is not signed in gets the fixed name "Me".
        return "Me";
    }

    public static bool IsAuthenticatedPlayerForLeaderboardsAndAchievements()
    {
        return Social.localUser.authenticated;
    }

    public static void ShowGameCenterDefaultScreen()
    {
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            Social.ShowLeaderboardUI();
        }
    }

    public static void LoadLeaderboardById(int _leaderBordId)
    {
        // Available when you authenticate the player 
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            Social.ShowLeaderboardUI();
        }
    }

    public static void LoadAchievements()
    {
        // Available when you authenticate the player 
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            
            Social.ShowAchievementsUI();
        }
    }

    public static void GetScoreFromLeaderboard(int _leaderBoardId)
    {
        // Available when you authenticate the player 
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            
        }
    }

    // Post time to leaderboard 
    public static void PostTimeToLeaderboards(string _totalTime , string _leaderBoardId)
    {
        // Available when you authenticate the player 
        string[] _time = _totalTime.Split(':');
        
        // Expects "minutes:seconds:hundredths". Fewer than three parts or non-numeric text throws
        // here, before any sign-in check.
        int minutes = int.Parse(_time[0].Trim());
        int seconds = int.Parse(_time[1].Trim());
        int millSec = int.Parse(_time[2].Trim());
        
        // This gives hundredths of a second; "1:05:30" becomes (60+5)*100+30 = 6530. A third field
        // above 99 spills into the seconds.
        int time = ((minutes * 60) + seconds) * 100 + millSec;
        
        
        // Once signed in, the value is multiplied by 10 before reporting, so 6530 is posted as
        // 65300.
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            
            // Flat the score
            time *= 10;
            // First ensure that player is authenticated before submitting score to leaderboards 
            if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
            {
                // The result is only logged; a failed report is not retried.
                Social.ReportScore(time, _leaderBoardId, (bool success) =>
                {
                    Debug.Log("Race Completion Time Posted Successfuly: " + success);
                });
            }
        }
    }

    // Post score to leaderboard 
    public static void PostScoreToLeaderboards(int _score, string _leaderBoardId)
    {
        // Available when you authenticate the player 
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            // First ensure that player is authenticated before submitting score to leaderboards 
            if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
            {
                // The score is reported as given, without the x10 scaling applied to times.
                Social.ReportScore(_score, _leaderBoardId, (bool success) =>
                {
                    Debug.Log("Race Completion Time Posted Successfuly: " + success);
                });
            }
        }
    }

    // Set achievement 
    public static void SetAchievemet(string _achievementId, float _completionPercentage)
    {
        if (TempleteUtilityLeaderboardsAndAchievements.IsAuthenticatedPlayerForLeaderboardsAndAchievements())
        {
            // When the player is not signed in, the progress is dropped, not queued.
            Social.ReportProgress(_achievementId, _completionPercentage, (bool success) =>
            {
                Debug.Log("Achievement Unlocked Successfuly: " + success);
            });
        }
    }
}
