namespace ChartboostSDK
{
    /// <summary>
    /// An enumeration indicating the type of level achieved
    /// </summary>
    public enum CBLevelType
    {
        /// <summary>
        /// Values start at 1, so a default-initialized value matches no member.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1, // In the context of your game, this may be the most recently achieved level, character level, etc.
        CURRENT_AREA = 2, // As in the current "area", "room", "zone", etc. of the game.
        CHARACTER_LEVEL = 3, // Your character level.
        OTHER_SEQUENTIAL = 4, // Leveling up angel, stage of the game, coop session, etc.
        OTHER_NONSEQUENTIAL = 5, // Complete tutorial, collect item, beat level, etc.
    }
}
