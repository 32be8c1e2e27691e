/*
 * Declares GameAnalytics enumerations for error severity, progression status, resource flow
 * direction and gender, each numbered from 1.
 */
namespace GameAnalyticsSDK
{

    public enum GAErrorSeverity
	{
		Debug = 1,
		Info = 2,
		Warning = 3,
		Error = 4,
		Critical = 5
    }

    public enum GAProgressionStatus
	{
		Start=1,
		Complete=2,
		Fail=3
    }
  
    public enum GAResourceFlowType
	{
		Source = 1,
		Sink = 2
    }

    public enum GAGender
    {
        Male = 1,
        Female = 2
    }
}
