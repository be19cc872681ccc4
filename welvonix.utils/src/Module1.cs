/*
 * Bridges native code to managed services. Native callers pass raw struct pointers, and helper
 * methods read fields at fixed byte offsets, build strings from char pointers and forward the
 * values to ParameterManager, UtilManager and GuiThread. init, activateWindow, openUtility and
 * refreshDevice catch exceptions and print them to the console; close and the parameter calls let
 * them propagate. refreshDevice holds the shared GlobalInfo lock while it creates or updates
 * device and subsystem records. Strings returned by getParameterValue are allocated with
 * AllocHGlobal and go back through releaseString.
 */
using System;
using System.Runtime.InteropServices;
using ttg.services;
using welvonix.utils;

static internal unsafe class Module1
{
    static internal unsafe void init()
    {
        try
        {
            ParameterManager.init();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.ToString());
        }
    }

    static internal unsafe void activateWindow()
    {
        try
        {
            GuiThread.CreateWindow();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.ToString());
        }
    }
    static internal unsafe void close()
    {
        ParameterManager.close();
    }

    #region dev list

    static internal unsafe void openUtility(ttg.utils.UtilityProps* props)
    {
        try
        {
            string error;
            // Open returning null means the utility was not opened, and the out parameter then
            // carries the message that gets printed.
            if (UtilManager.Open(marshal_UtilityProps(props), out error) == null)
                Console.WriteLine(error);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.ToString());
        }
    }

    static internal unsafe void closeUtility(sbyte* name) => UtilManager.Close(new string(name));

    /// <summary>
    /// Called on every refresh cycle: the first call for a device creates it and its subsystems,
    /// later ones update their usage, a fraction of the maximal value Y.
    /// </summary>
    static internal unsafe void refreshDevice(DeviceInfo* device)
    {
        try
        {
            GlobalInfo info = UtilManager.Info;
            info.Lock();
            // The finally block releases the shared lock even when reading or adding a record
            // throws, and the exception then reaches the outer catch.
            try
            {
                string name = new string(DeviceInfo_getDevName(device));
                welvonix.utils.DeviceInfo dev = info.GetDeviceInfo(name);
                if (dev == null)
                {
                    // The maximal Y is passed only when the record is first created, so later
                    // refreshes change only Usage.
                    dev = new welvonix.utils.DeviceInfo(name, new string(DeviceInfo_getDevPath(device)), "", DeviceInfo_getSpeedY(device));
                    info.AddDeviceInfo(dev);
                }
                // This is float division, so X=30 and Y=120 give 0.25, and a Y of zero yields
                // infinity or NaN rather than an exception.
                dev.Usage = DeviceInfo_getSpeedX(device) / DeviceInfo_getSpeedY(device);

                std.vector* subDevices = DeviceInfo_getSubDevices(device);
                // Steps element by element from first up to, but not including, last, so an empty
                // vector skips the loop. The stride is sizeof(SubDeviceInfo), which must match the
                // native element size.
                for (SubDeviceInfo* sub = subDevices->first; sub != subDevices->last; sub++)
                {
                    string subName = new string(SubDeviceInfo_getName(sub));
                    SubSystemInfo subSystem = dev.GetSubSystemInfo(subName);
                    if (subSystem == null)
                    {
                        subSystem = new SubSystemInfo(subName, "", SubDeviceInfo_getScreenRadY(sub));
                        dev.AddSubSystem(subSystem);
                    }
                    // Same ratio as the device: for example, X=10 and Y=40 give 0.25.
                    subSystem.Usage = SubDeviceInfo_getScreenRadX(sub) / SubDeviceInfo_getScreenRadY(sub);
                }
            }
            finally
            {
                info.UnLock();
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.ToString());
        }
    }

    #endregion

    /// <summary>
    /// Returns the existing character buffer without copying, so the pointer is valid only while
    /// the native string lives.
    /// </summary>
    static internal unsafe sbyte* stringCStr(std.basic_string* s) => s->chars;

    static internal unsafe void* newArray(uint size) => (void*)Marshal.AllocHGlobal((int)size);

    static internal unsafe void delete(void* p) => Marshal.FreeHGlobal((IntPtr)p);

    #region SubDeviceInfo

    /// <summary>
    /// Each accessor adds a fixed byte offset to the struct pointer, and every offset must match
    /// the native layout exactly.
    /// </summary>
    static internal unsafe sbyte* SubDeviceInfo_getName(SubDeviceInfo* e) => stringCStr((std.basic_string*)((nint)e + 44));

    static internal unsafe float SubDeviceInfo_getScreenRadX(SubDeviceInfo* e) => *(float*)((nint)e + 36);

    static internal unsafe float SubDeviceInfo_getScreenRadY(SubDeviceInfo* e) => *(float*)((nint)e + 40);

    #endregion

    #region DeviceInfo

    static internal unsafe sbyte* DeviceInfo_getDevName(DeviceInfo* e) => stringCStr((std.basic_string*)((nint)e + 36));

    static internal unsafe sbyte* DeviceInfo_getDevPath(DeviceInfo* e) => stringCStr((std.basic_string*)((nint)e + 88));

    static internal unsafe float DeviceInfo_getSpeedX(DeviceInfo* e) => *(float*)((nint)e + 80);

    static internal unsafe float DeviceInfo_getSpeedY(DeviceInfo* e) => *(float*)((nint)e + 84);

    /// <summary>
    /// Returns the address of the vector embedded in the struct, not a copy.
    /// </summary>
    static internal unsafe std.vector* DeviceInfo_getSubDevices(DeviceInfo* e) => (std.vector*)((nint)e + 64);

    #endregion

    #region UtilityProps

    static internal unsafe welvonix.utils.UtilityProps marshal_UtilityProps(ttg.utils.UtilityProps* props)
    {
        // The name string is at offset 4, Position is an int at 36 and IsHidden is a byte at 40,
        // where any nonzero value counts as true.
        welvonix.utils.UtilityProps ret = new welvonix.utils.UtilityProps(new string(stringCStr((std.basic_string*)((nint)props + 4))));
        ret.IsHidden = *(((byte*)props) + 40) > 0;
        ret.Position = (UtilityPosition)(*(int*)(((byte*)props) + 36));
        return ret;
    }
    #endregion

    #region ParameterManager

    static internal unsafe ulong createParameterSet(sbyte* name, ulong root) => ParameterManager.getRef().createSet(new string(name), root);

    /// <summary>
    /// Root 0 marks a set without a parent, matching createParameterSet called with 0.
    /// </summary>
    static internal unsafe ulong createRootParameterSet(sbyte* name) => ParameterManager.getRef().createSet(new string(name), 0);

    static internal void releaseParameterSet(ulong ID) => ParameterManager.getRef().releaseSet(ID);

    static internal unsafe ulong createParameter(sbyte* name, sbyte* type, ulong root) => ParameterManager.getRef().createParameter(new string(name), new string(type), root);

    static internal unsafe ulong createRootParameter(sbyte* name, sbyte* type) => ParameterManager.getRef().createParameter(new string(name), new string(type), 0);

    static internal void releaseParameter(ulong ID) => ParameterManager.getRef().releaseParameter(ID);

    static internal unsafe sbyte* getParameterValue(ulong ID)
    {
        Parameter? param = ParameterManager.getRef().findParameter(ID);

        if (param != null)
        {
            string value = param.ValueGet(true);
            // One extra byte holds the terminating zero. Each UTF-16 char is cast to sbyte,
            // keeping only its low byte.
            sbyte* retVal = (sbyte*)Module1.newArray((uint)(value.Length + 1));
            for (int i = 0; i < value.Length; i++)
                retVal[i] = (sbyte)value[i];
            retVal[value.Length] = 0;
            return retVal;
        }

        // Null for an unknown ID; releaseString accepts null and does nothing with it.
        return null;
    }

    static internal unsafe void releaseString(sbyte* value)
    {
        if (value != null)
            Module1.delete(value);
    }

    static internal unsafe void setParameterValue(ulong ID, sbyte* value)
    {
        Parameter? param = ParameterManager.getRef().findParameter(ID);

        // An unknown ID is ignored without any signal to the caller.
        param?.ValueSet(new string(value));
    }

    static internal void setParameterReadOnly(ulong ID, bool value)
    {
        Parameter? param = ParameterManager.getRef().findParameter(ID);

        if (param != null)
            param.ReadOnly = value;
    }

    static internal void lockParameter(ulong ID)
    {
        Parameter? param = ParameterManager.getRef().findParameter(ID);

        param?.@lock();
    }

    static internal void unLockParameter(ulong ID)
    {
        Parameter? param = ParameterManager.getRef().findParameter(ID);

        param?.unLock();
    }

    static internal bool wasParameterModified(ulong ID)
    {
        Parameter? param = ParameterManager.getRef().findParameter(ID);

        if (param != null)
            return param.wasModified();

        // An unknown ID also reports false, which makes it indistinguishable from an unmodified
        // parameter.
        return false;
    }

    #endregion
}
