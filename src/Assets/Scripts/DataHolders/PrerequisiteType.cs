namespace Assets.Scripts.DataHolders
{
    /// <summary>
    /// Holds the type of the mission to be completed in order to unlock
    /// the mission that contains this prerequisite.
    /// </summary>
    public enum PrerequisiteType
    {
        /// <summary>
        /// Explicit numbers keep stored values stable; TotalWins follows as 2.
        /// </summary>
        CompletedMissionsAmount = 0,
        CharacterLevel = 1,
        TotalWins,
    }
}
