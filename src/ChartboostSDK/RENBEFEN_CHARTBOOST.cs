namespace ChartboostSDK
{
    public enum CBClickError
    {
        /// <summary>
        /// The hex literals are plain 0 to 3.
        /// </summary>
        UriInvalid = 0x00,
        UriUnrecognized = 0x01,
        AgeGateFailure = 0x02,
        Internal = 0x03
    }

    public enum CBLevelType
    {
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }

    public enum CBStatusBarBehavior
    {
        Ignore = 0,     // Default - completely ignore the status bar / navigation bar when positioning views
        /// <summary>
        /// RespectButtons is 1 and Respect is 2, counting on from Ignore.
        /// </summary>
        RespectButtons, // Respect just the bottom button navigation in positioning views
        Respect         // Respect the entire status bar and button navigation in positioning views)
    }
}
