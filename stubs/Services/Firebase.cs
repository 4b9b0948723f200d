// Stands in for Firebase Analytics (Firebase, Firebase.Analytics): a logged event is printed.
// Declaring Firebase.Analytics also declares the Firebase namespace that ManuPanelScript names.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventAppOpen = "app_open";

        public static void LogEvent(string name)
        {
            Debug.Log("[Firebase Analytics] event: " + name);
        }
    }
}
