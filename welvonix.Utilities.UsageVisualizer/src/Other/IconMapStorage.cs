namespace welvonix.Utilities.UsageVisualizer.Other
{
    /// <summary>
    /// The contents of Devices/IconMap.xml, as read by IconMap: entries of [name, icon file].
    /// </summary>
    public class IconMapStorage
    {
        /// <summary>
        /// Device names and their icon files.
        /// </summary>
        public string[][] DeviceMap { get; set; }

        /// <summary>
        /// Subsystem name prefixes and their icon files.
        /// </summary>
        public string[][] SubsystemMap { get; set; }
    }
}
