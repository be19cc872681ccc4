/*
 * Maps device names and subsystem names to icon files in a Devices folder beside the executing
 * assembly. One shared instance lazily loads IconMap.xml from that folder the first time either
 * map is read. Device names are matched exactly and subsystem names by prefix, both ignoring case.
 * IconPath turns the matched file name into a full path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace welvonix.Utilities.UsageVisualizer.Other
{
    /// <summary>
    /// Loads in a file map that controls the relationship between device handles and icons.
    /// </summary>
    sealed class IconMap
    {
        #region Singleton

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static IconMap _instance;

        #endregion

        #region Fields
        /// <summary>
        /// Keys are lower-cased device names and values are icon file names; this stays null until
        /// LoadMap succeeds.
        /// </summary>
        private Dictionary<string, string> _deviceMap;

        /// <summary>
        /// Each row holds a lower-cased name prefix at index 0 and an icon file name at index 1.
        /// </summary>
        private string[][] _subsystemMap;
        #endregion

        #region construction
        /// <summary>
        /// Ensures this class cannot be explicitly instanced.
        /// </summary>
        private IconMap() { }

        /// <summary>
        /// Fetches the singleton instance of the IconMap class.
        /// </summary>
        public static IconMap Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IconMap();
                }
                return _instance;
            }
        }
        #endregion

        #region Properties

        public Dictionary<string,string> DeviceMap
        {
            get
            {
                if (_deviceMap == null)
                {
                    // LoadMap fills both maps, so whichever property is read first loads both; if
                    // loading throws, the field stays null and the next read tries again.
                    LoadMap();
                }
                return _deviceMap;
            }
            private set
            {
                _deviceMap = value;
            }
        }

        public string[][] SubsystemMap
        {
            get
            {
                if (_subsystemMap == null)
                {
                    LoadMap();
                }
                return _subsystemMap;
            }
            private set
            {
                _subsystemMap = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns the path of the icon file of a device, or of a subsystem, by its name; null when
        /// the map has no entry for it.
        /// </summary>
        public string IconPath(string name, bool subsystem)
        {
            string file;
            // Both maps hold lower-cased keys, so lower-casing the name makes the lookup ignore
            // case.
            var key = name.ToLower();
            if (subsystem)
                file = SubsystemMap.Where(arr => key.StartsWith(arr[0])).Select(arr => arr[1]).FirstOrDefault();
            else
                DeviceMap.TryGetValue(key, out file);
            // Map entries hold bare file names, which are resolved against the same Devices folder
            // that holds IconMap.xml.
            return file == null ? null : Path.Combine(
                Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Devices"), file);
        }

        private void LoadMap()
        {
            var path = Path.Combine(
                Path.Combine(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Devices"), "IconMap.xml");

            XmlSerializer xml = new XmlSerializer(typeof(IconMapStorage));

            // A missing or unreadable file throws here; the reader settings ignore any DTD and
            // resolve no external resources.
            using (var fs = File.OpenRead(path))
            using (var reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                var storage = (IconMapStorage)xml.Deserialize(reader);

                // Prefixes are lower-cased in place so StartsWith in IconPath compares them with
                // the lower-cased name.
                for (int i = 0; i < storage.SubsystemMap.Length; i++)
                {
                    storage.SubsystemMap[i][0] = storage.SubsystemMap[i][0].ToLower();
                }

                // Two device names that differ only in case become the same key, and ToDictionary
                // throws on them.
                DeviceMap = storage.DeviceMap.ToDictionary(arr => arr[0].ToLower(), arr=>arr[1]);
                SubsystemMap = storage.SubsystemMap;
            }
        }
    }
}
