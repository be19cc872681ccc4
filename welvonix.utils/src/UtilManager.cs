using System.Collections.Generic;
using welvonix.utils;

namespace ttg.services
{
    /// <summary>
    /// Keeps the open utilities, each with its own menu controller, and the one GlobalInfo that
    /// every utility is handed.
    /// </summary>
    internal static class UtilManager
    {
        /// <summary>
        /// The open utilities by their names.
        /// </summary>
        private static Dictionary<string, UtilityPlusController> _utilities = new Dictionary<string, UtilityPlusController>();

        private static GlobalInfo _info = new GlobalInfo();

        internal static GlobalInfo Info
        {
            get
            {
                return _info;
            }
        }

        /// <summary>
        /// A copy of the open utilities, for the main frame's menu.
        /// </summary>
        internal static List<UtilityPlusController> Utilities
        {
            get
            {
                lock (_utilities)
                    return new List<UtilityPlusController>(_utilities.Values);
            }
        }

        /// <summary>
        /// Opens the utility of the given name, or returns it as it is when it is open already.
        /// </summary>
        /// <returns>The utility, or null with the loader's error.</returns>
        internal static IUtility Open(UtilityProps props, out string error)
        {
            lock (_utilities)
            {
                UtilityPlusController wrapper;
                error = "All ok";
                if (_utilities.TryGetValue(props.Name, out wrapper))
                    return wrapper.Utility;

                IUtility utility = UtilLoader.LoadUtility(props.Name, out error);
                if (utility == null)
                    return null;
                utility.Name = props.Name;
                wrapper = new UtilityPlusController(utility);
                _utilities.Add(props.Name, wrapper);
                utility.Init(props, wrapper.Controller, _info);
                return utility;
            }
        }

        /// <summary>
        /// Closes and forgets the utility of the given name; an unknown name does nothing.
        /// </summary>
        internal static void Close(string name)
        {
            UtilityPlusController wrapper;
            lock (_utilities)
            {
                if (!_utilities.TryGetValue(name, out wrapper))
                    return;
                _utilities.Remove(name);
            }
            wrapper.Utility.Close();
        }
    }
}
