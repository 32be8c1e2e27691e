/// <summary>
/// Animator states of the Guard and Raptor AI. The value is sent to the animator as the integer
/// parameter "State" and over the network, so the numbers matter. Stand is 0 because both scripts
/// start from Walk and switch to Stand only when currentState is not already Stand, the same way
/// Rex and Triceratops switch to their 0 state, Idle.
/// </summary>
public enum State
{
    Stand = 0,
    Walk = 1,
    Run = 2,
    Attack = 3,
    WalkBack = 4,
    Destroyed = 5
}

/// <summary>
/// Animator states of the Rex and Triceratops AI, sent as the integer parameter "State". Idle is 0:
/// both scripts test currentState != 0 before switching to Idle, and start from 1.
/// </summary>
public enum CharacterState
{
    Idle = 0,
    Run = 1,
    NotIdle = 2,
    NotIdle2 = 3,
    Chase = 4,
    Death = 5
}

/// <summary>
/// Crosshair shown by GameManager.ChangeCrosshair.
/// </summary>
public enum CrosshairType
{
    none,
    cross,
    dot,
    sniper,
    trench,
    bomb
}

/// <summary>
/// Scene build indexes compared with Application.loadedLevel. The menu is scene 0.
/// </summary>
public enum Scenes
{
    Menu = 0
}
