namespace Common.Audio
{
    /// <summary>
    /// Names of the game's sounds.
    /// </summary>
    public static class GameSoundExtensions
    {
        /// <summary>
        /// The clip name of a sound: its enum name in lower case, e.g. BUTTON_CLICK gives
        /// "button_click".
        /// </summary>
        public static string ToSoundName(this GameSound sound)
        {
            return sound.ToString().ToLowerInvariant();
        }
    }
}
