using System;

/// <summary>
/// One game mode offered by the menu. DataContainer.SetGameMode builds the list, has_mode switches a
/// mode on for this game, display_Name names the carousel item and display_Path is the Resources
/// path of its sprite.
/// </summary>
[Serializable]
public class GameMode
{
    public ModType id;
    public bool has_mode;
    public string display_Name = string.Empty;
    public string display_Path = string.Empty;
}
