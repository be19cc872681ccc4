using System;
using System.ComponentModel;
using System.Threading;

namespace welvonix.utils
{
    /// <summary>
    /// This class holds data about global status of a utility, typicall the devices
    /// and the parameter space. Instantiation of such objects is the responsibility
    /// of the developer of the utilty classes. This kind of objects are first
    /// collected through the IUtility interface, and copies of the collected erfored
    /// to the graphical main frame. This duble attitude is intentional to avoid
    /// unwannted changes in the program.
    /// </summary>
    public class GlobalInfo : ICloneable
    {
        /// <summary>
        /// A (binded) list of the devices. The binding helps the other part of the module.
        /// </summary>
        private BindingList<DeviceInfo> _devices;
        /// <summary>
        /// The data parameter tree of the module,
        /// </summary>
        private ParameterTree              _parameters;

        /// <summary>
        /// Constructor for the class. Devices list is to be filled by the developer.
        /// </summary>
        internal GlobalInfo()
        {
            this._devices = new BindingList<DeviceInfo>();
            // Every GlobalInfo only wraps the one parameter singleton, so all instances share the
            // same tree.
            this._parameters = new ParameterTree();
        }

        #region properties
        /// <summary>
        /// Getter method for list of devices.
        /// </summary>
        public BindingList<DeviceInfo> Devices
        {
            get
            {
                return this._devices;
            }
        }

        /// <summary>
        /// Getter method for the parameter tree.
        /// </summary>
        public ParameterTree Parameters
        {
            get
            {
                return this._parameters;
            }
        }

        /// <summary>
        /// Blocks the current info object for access from other threads. Use with
        /// caution!
        /// </summary>
        public void Lock()
        {
            // Only code that also locks this same object is held off; the device list itself takes
            // no lock.
            Monitor.Enter(this);
        }

        /// <summary>
        /// Unlocks the current info obkect gfor access from other threads.
        /// </summary>
        public void UnLock()
        {
            Monitor.Exit(this);
        }
        #endregion

        internal DeviceInfo GetDeviceInfo(String name)
        {
            // The match is exact and case-sensitive, and the first device with that name wins.
            foreach(DeviceInfo d in this._devices)
            {
                if(d.Name == name)
                    return d;
            }
            return null;
        }

        internal void AddDeviceInfo(DeviceInfo info)
        {
            // Null is silently ignored; duplicate names are not checked.
            if(info != null)
                this._devices.Add(info);
        }

        public virtual object Clone()
        {
            // creatring the clone
            GlobalInfo clone = new GlobalInfo();

            // copying the device list
            foreach(DeviceInfo di in this._devices)
            {
                clone.AddDeviceInfo((DeviceInfo)di.Clone());
            }

            // not copying the parameters, it is not needed.
            return clone;
        }
    }
}
