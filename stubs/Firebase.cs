// Stand-in for Firebase Analytics: prints each event that the game logs.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLevelStart = "level_start";
        public const string ParameterIndex = "index";

        public static void LogEvent(string name) => Console.WriteLine("Firebase: " + name);

        public static void LogEvent(string name, string parameterName, double parameterValue) =>
            Console.WriteLine("Firebase: " + name + " " + parameterName + "=" + parameterValue);
    }
}
