namespace GARTETO.Abilities
{
    /// <summary>
    /// A concrete ability with the base behaviour only, kept on CharacterData for testing.
    /// </summary>
    [System.Serializable]
    public class TestAbility : Ability
    {
    }
}
