/*
 * Opens and closes utilities, refreshes devices and drives the main frame through Module1, using
 * native structs built by Native. TestUtility records in static fields the instance Init ran on,
 * its controller and the shared info, so tests can read them after openUtility. Init also adds a
 * menu record whose child sets Clicked. Devices and the main frame persist between tests, while
 * TestUtility is opened and closed within each test that uses it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ttg.services;
using TtgHost;
using Xunit;

namespace welvonix.utils.Tests
{
    /// <summary>
    /// A utility that UtilLoader finds in the test assembly. It keeps what the manager hands it and
    /// plugs a record with a child into its controller.
    /// </summary>
    public class TestUtility : UtilityBase
    {
    }

    /// <summary>
    /// Stands for 001's UtilityBase, which does not load under Mono: the base is no utility.
    /// </summary>
    public abstract class UtilityBase : IUtility
    {
        /// <summary>
        /// Set in Init, so it holds the instance initialised most recently.
        /// </summary>
        internal static UtilityBase Last;
        internal UtilController Controller;
        internal GlobalInfo Info;
        /// <summary>
        /// Set by Close, which turns IsActive false.
        /// </summary>
        internal bool Closed;
        internal bool Clicked;

        public string Name { get; set; }
        public string Description => "A utility of the tests";
        public string ExternalName => "Test Utility";

        public void Init(UtilityProps props, UtilController controller, GlobalInfo info)
        {
            Last = this;
            Controller = controller;
            Info = info;
            ActionMenuRecord record = controller.AddMenuRecord(new ActionMenuRecord("Test record", null));
            // The handler captures this instance, so a menu click shows up as Clicked.
            record.CreateChild("Test child", null).Handler = delegate { Clicked = true; };
        }

        public void ActivateOrDeActivate() { }
        public void Close() => Closed = true;
        public bool IsActive() => !Closed;
    }

    /// <summary>
    /// Utilities, devices and the main frame, through Module1 as the host calls it.
    /// </summary>
    public unsafe class UtilityTests
    {
        [Fact]
        public void OpenUtilityNamesItAndHandsItItsControllerAndTheSharedInfo()
        {
            Module1.openUtility(Native.UtilityProps("TestUtility"));
            UtilityBase utility = TestUtility.Last;
            Assert.Equal("TestUtility", utility.Name);
            Assert.NotNull(utility.Controller);
            // Every utility is handed the one GlobalInfo instance.
            Assert.Same(UtilManager.Info, utility.Info);

            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is captured so the loader's error text can be checked.
            Console.SetOut(output);
            Module1.openUtility(Native.UtilityProps("NoSuchUtility"));
            Console.SetOut(console);
            Assert.Contains("Cannot find utility \"NoSuchUtility\"", output.ToString());

            Module1.closeUtility(Native.String("TestUtility"));
            Assert.True(utility.Closed);
            // The closed utility must be gone from the copy that Utilities returns.
            Assert.DoesNotContain(UtilManager.Utilities, u => u.Utility == utility);
        }

        [Fact]
        public void RefreshDeviceCreatesTheDeviceOnceAndUpdatesItsUsage()
        {
            // Fields: name, path, usage 35 of maximum 100, then core0 at 20 of 100 and core1 at 50
            // of 100.
            Module1.refreshDevice(Native.Device("TestCPU /dev/cpu0 35 100 core0 20 100 core1 50 100"));
            Module1.refreshDevice(Native.Device("TestCPU /dev/cpu0 70 100 core0 40 100 core1 50 100"));

            // The second refresh of the same name must update the device, not add one.
            DeviceInfo device = Assert.Single(UtilManager.Info.Devices, d => d.Name == "TestCPU");
            Assert.Equal("/dev/cpu0", device.Description);
            Assert.Equal(100, device.MaxValue);
            // 70 of 100 gives 0.7; core0 at 40 of 100 gives 0.4.
            Assert.Equal(0.7, device.Usage, 6);
            Assert.Equal(new[] { "core0", "core1" }, device.SubSystems.Select(s => s.Name));
            Assert.Equal(0.4, device.SubSystems[0].Usage, 6);
        }

        [Fact]
        public void MainFrameMenuListsTheUtilitiesAndTheirRecords()
        {
            Module1.openUtility(Native.UtilityProps("TestUtility"));
            UtilityBase utility = TestUtility.Last;
            MainFrame frame = GuiThread.CreateWindow();

            ToolStripItem[] items = null;
            // Menu controls are read and clicked on the frame's own GUI thread.
            frame.Invoke(new MethodInvoker(() =>
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)frame.MainMenuStrip.Items[0];
                menu.ShowDropDown();
                items = menu.DropDownItems.Cast<ToolStripItem>().ToArray();
                menu.HideDropDown();
                ToolStripMenuItem record = (ToolStripMenuItem)items.FirstOrDefault(i => i.Text == "Test record");
                // The null check means a missing record leaves Clicked false, failing the final
                // assert rather than throwing inside Invoke.
                record?.DropDownItems[0].PerformClick();
            }));
            Module1.closeUtility(Native.String("TestUtility"));

            // The abstract base must not be listed as a utility.
            Assert.DoesNotContain(items, i => i.Text == "UtilityBase");
            // The entry shows ExternalName and is checked while the utility is open.
            Assert.True(((ToolStripMenuItem)items.Single(i => i.Text == "Test Utility")).Checked);
            Assert.True(utility.Clicked);
        }
    }
}
