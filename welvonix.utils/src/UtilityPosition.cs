namespace welvonix.utils
{
    /// <summary>
    /// The position of the gui window of a utility on the main window.
    /// </summary>
    public enum UtilityPosition { Center };
}
