namespace Common.Audio
{
    /// <summary>
    /// The game's sound effects; ToSoundName gives the clip name ClipsManager looks up.
    /// </summary>
    public enum GameSound
    {
        BUTTON_CLICK,
    }
}
