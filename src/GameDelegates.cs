/// <summary>Raised by GameManager once the inventory data has loaded; quick-bar slots reload from it.</summary>
public delegate void InventoryDataLoaded();

/// <summary>Raised by GameManager when team balancing moves a player: the player's name and the new team (1 red, 2 blue).</summary>
public delegate void TeamChanged(string name, int team);

/// <summary>A button's click action, bound by GameManager.DefaultUIBinder.</summary>
public delegate void DefaultGuiBinder();
