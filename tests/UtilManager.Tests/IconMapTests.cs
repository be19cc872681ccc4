using System.IO;
using welvonix.Utilities.UsageVisualizer.Other;
using Xunit;

namespace welvonix.utils.Tests
{
    public class IconMapTests
    {
        [Fact]
        public void ShippedMapGivesIconsByDeviceAndSubsystemName()
        {
            var map = IconMap.Instance;

            // A device by its name in any case; a subsystem by the key its name starts with.
            Assert.Equal("device.png", Path.GetFileName(map.IconPath("CPU", false)));
            Assert.Equal(map.IconPath("CPU", false), map.IconPath("cpu", false));
            Assert.True(File.Exists(map.IconPath("cpu", false)));
            Assert.Equal("subsystem.png", Path.GetFileName(map.IconPath("core0", true)));
            Assert.True(File.Exists(map.IconPath("core0", true)));

            // No entry, no icon.
            Assert.Null(map.IconPath("toaster", false));
            Assert.Null(map.IconPath("toaster0", true));
        }
    }
}
