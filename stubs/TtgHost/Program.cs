// A stand-in for the native host program that loads UtilManager.dll; the host itself is not part
// of this project. It lays out the host's native structs as Module1 reads them and makes the
// host's calls in the host's order.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace TtgHost
{
    internal static unsafe class Program
    {
        /// <summary>
        /// TtgHost DEVICES-FILE [UTILITY...]: an empty line on standard input refreshes the
        /// devices, q or the end of input closes.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: TtgHost DEVICES-FILE [UTILITY...]");
                return 1;
            }

            Module1.init();
            Refresh(args[0]);
            for (int i = 1; i < args.Length; i++)
                Module1.openUtility(Native.UtilityProps(args[i]));
            Module1.activateWindow();

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "q")
            {
                if (line.Trim() == "")
                    Refresh(args[0]);
            }

            for (int i = 1; i < args.Length; i++)
                Module1.closeUtility(Native.String(args[i]));
            Module1.close();
            return 0;
        }

        private static void Refresh(string devicesFile)
        {
            foreach (string line in File.ReadAllLines(devicesFile))
            {
                if (line.Trim() != "")
                    Module1.refreshDevice(Native.Device(line));
            }
        }
    }

    /// <summary>
    /// Lays out the host's native structs in unmanaged memory, at the byte offsets that Module1
    /// reads. Like the host, it keeps them.
    /// </summary>
    internal static unsafe class Native
    {
        internal static sbyte* String(string s) => (sbyte*)Marshal.StringToHGlobalAnsi(s);

        private static byte* Zeroed(int size)
        {
            byte* p = (byte*)Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; i++)
                p[i] = 0;
            return p;
        }

        private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// The name at byte 4; the position (0, Center) at 36 and hidden (0) at 40 stay zero.
        /// </summary>
        internal static ttg.utils.UtilityProps* UtilityProps(string name)
        {
            byte* p = Zeroed(sizeof(ttg.utils.UtilityProps));
            ((std.basic_string*)(p + 4))->chars = String(name);
            return (ttg.utils.UtilityProps*)p;
        }

        /// <summary>
        /// A line of the devices file: name path X Y [subname X Y]...
        /// </summary>
        internal static DeviceInfo* Device(string line)
        {
            string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            byte* p = Zeroed(sizeof(DeviceInfo));
            ((std.basic_string*)(p + 36))->chars = String(f[0]);
            ((std.basic_string*)(p + 88))->chars = String(f[1]);
            *(float*)(p + 80) = Number(f[2]);
            *(float*)(p + 84) = Number(f[3]);

            int count = (f.Length - 4) / 3;
            SubDeviceInfo* subDevices = (SubDeviceInfo*)Zeroed(count * sizeof(SubDeviceInfo));
            for (int i = 0; i < count; i++)
            {
                byte* s = (byte*)(subDevices + i);
                ((std.basic_string*)(s + 44))->chars = String(f[4 + 3 * i]);
                *(float*)(s + 36) = Number(f[5 + 3 * i]);
                *(float*)(s + 40) = Number(f[6 + 3 * i]);
            }
            std.vector* list = (std.vector*)(p + 64);
            list->first = subDevices;
            list->last = subDevices + count;
            return (DeviceInfo*)p;
        }
    }
}
