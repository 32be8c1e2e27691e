/// <summary>
/// Declares plain enumerations for team sides, dialog timing, wheel positions, weapon selection,
/// level of detail, skins, map environment and size, tonemapping, quality and vision effects.
/// </summary>
public enum TeamColor
{
    Red,
    Blue,
    Neutral
}

public enum WhenDialog
{
    none,
    before,
    after
}

public enum WheelType
{
    LeftBack, LeftFront, RigntBack, RightFront
}

public enum WeaponSelection
{
    Bars,
    Scroller,
}

public enum lodselect
{
    /// <summary>
    /// Auto is -1, which keeps it outside the 0 to 2 range of the explicit LOD indices.
    /// </summary>
    Auto = -1,
    Lod_0 = 0,
    Lod_1 = 1,
    Lod_2 = 2
}

public enum skinselect
{
    SkinA = 0,
    SkinB = 1,
    SkinC = 2
}

public enum mapEnvironment
{
    Urban,
    Rural,
    Traditional,
    Dungeon,
    Fantasy,
    Nature,
    Snow,
    Scifi,
    Postapocalyptic,
    Medieval
}

public enum mapSize
{
    /// <summary>
    /// Numbering starts at 1, so a default 0 value matches no member.
    /// </summary>
    Small = 1,
    Medium = 2,
    Large = 3,
    ExtraLarge = 4
}

// AMPLIFY COLOR
namespace AmplifyColor
{
	public enum Tonemapping { Disabled, Photographic, FilmicHable, FilmicACES }
	public enum Quality { Mobile, Standard }
}
public enum VisionType
    {
        NightVision,
        TermalVision,
        SecurityCamera,
        Wiggle,
        Pixelated,
        LensCircle,
        DreamBlur
    }
