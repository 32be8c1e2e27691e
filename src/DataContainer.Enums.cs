/// <summary>
/// Enums the menu and the guns use through DataContainer.
/// </summary>
public partial class DataContainer
{
    /// <summary>
    /// The menu's team panels, as the value written to Constants.TEAM_PLAYER (the same numbers as
    /// Constants.TEAM_RED and TEAM_BLUE; 0 is no team).
    /// </summary>
    public enum Team
    {
        TEAM_BLUE = Constants.TEAM_BLUE,
        TEAM_RED = Constants.TEAM_RED,
        TEAM_NEUTRAL = 0
    }

    /// <summary>
    /// Values of DfManager.LoggedIn (PlayerPrefs "LoggedIn"), where 1 means logged in.
    /// </summary>
    public enum LoginFlag
    {
        LOGIN = 1,
        NOLOGIN = 0
    }

    /// <summary>
    /// Keys of stepLists. GunLevelup is the gun experience table (txpSteps), key 6.
    /// </summary>
    public enum StepListType
    {
        GunLevelup = 6
    }
}
