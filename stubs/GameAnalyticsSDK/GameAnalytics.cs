// Stands in for the GameAnalytics SDK: nothing is sent; once initialized, each event is written
// as one line.
using System;

namespace GameAnalyticsSDK
{
    public class GameAnalytics
    {
        static bool initialized;

        public static void Initialize()
        {
            initialized = true;
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            if (initialized)
            {
                Console.WriteLine("analytics: " + progressionStatus + " " + progression01);
            }
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            NewProgressionEvent(progressionStatus, progression01 + " score " + score);
        }
    }
}
