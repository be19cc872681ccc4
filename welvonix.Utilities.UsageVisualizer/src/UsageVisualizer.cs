using System.Windows;
using welvonix.Utilities.Common;
using welvonix.Utilities.UsageVisualizer.View;
using welvonix.utils;

namespace welvonix.Utilities.UsageVisualizer
{
    /// <summary>
    /// The Usage Visualizer utility: a window that shows the usage of each device and of its
    /// subsystems as bar graphs.
    /// </summary>
    public class UsageVisualizer : UtilityBase
    {
        public override string Description
        {
            get { return "Shows the usage of each device and of its subsystems as bar graphs."; }
        }

        public override string ExternalName
        {
            get { return "Usage Visualizer"; }
        }

        protected override Window CreateMainView(GlobalInfo globalInfo)
        {
            return new MainView { DataContext = globalInfo };
        }
    }
}
