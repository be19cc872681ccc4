using System.Runtime.InteropServices;

// The native types of the host program, as it lays them out. Their fields are read by the byte
// offsets that Module1 holds, so only the sizes are declared here.

[StructLayout(LayoutKind.Sequential, Size = 96)]
internal struct DeviceInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct SubDeviceInfo
{
}

namespace ttg.utils
{
    [StructLayout(LayoutKind.Sequential, Size = 44)]
    internal struct UtilityProps
    {
    }
}

namespace std
{
    /// <summary>
    /// The string of the host: a pointer to zero-terminated chars.
    /// </summary>
    internal unsafe struct basic_string
    {
        internal sbyte* chars;
    }

    /// <summary>
    /// The list of sub-devices of the host: its first element and one past the last.
    /// </summary>
    internal unsafe struct vector
    {
        internal SubDeviceInfo* first;
        internal SubDeviceInfo* last;
    }
}
