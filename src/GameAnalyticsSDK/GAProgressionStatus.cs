/*
 * Progression states Start, Complete and Fail, with Undefined as the zero default; Player reports
 * only Complete.
 */
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    }
}
