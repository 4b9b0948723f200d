using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Sends the game's analytics events through Firebase Analytics.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager Instance;

    void Awake()
    {
        // Set in Awake so GameManager.Start can log the app-open event.
        Instance = this;
    }

    #region Events
    public void AppOpen()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAppOpen);
    }
    #endregion
}
