namespace welvonix.utils
{
    /// <summary>
    /// The interface through which the manager names, opens, toggles and closes a utility.
    /// </summary>
    public interface IUtility
    {
        string Name { get; set; }
        string Description { get; }
        string ExternalName { get; }

        void Init(UtilityProps props, UtilController controller, GlobalInfo info);
        void ActivateOrDeActivate();
        void Close();
        bool IsActive();
    }
}
