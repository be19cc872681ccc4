using System;
using System.ComponentModel;

namespace welvonix.utils
{
    /// <summary>
    /// This class holds data about one (monitored) device typcaly a cpou or a GPU.
    /// Usage value is normalized to the maximal utilizatio value of the device.
    /// Instantiation of such objects is the responsibility of the device builders.
    /// </summary>
    public class DeviceInfo : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// List of all accessable subsystems of the device.
        /// </summary>
        private BindingList<SubSystemInfo> _subSystems;
        /// <summary>
        /// Unique identifier (or name) of the device. All names must be unique.
        /// </summary>
        private String                     _name;
        /// <summary>
        /// Human-readable name of the device. Might contain model name, parameters of
        /// the device.
        /// </summary>
        private String                     _description;
        /// <summary>
        /// Unit name of the devices. Normally constant by device type.
        /// </summary>
        private String                     _unitName;
        /// <summary>
        /// The current utilization value (normalized to _maxValue) The property is
        /// nomally assinged by the builder on each refresh cycle.
        /// </summary>
        private double _usage;
        /// <summary>
        /// The maximal value of the device. The property is assigned by the
        /// builder at the construction of the object.
        /// </summary>
        private double _maxValue;

        /// <summary>
        /// Method for firing up event on property has been changed.
        /// </summary>
        /// <param name="info">
        /// Name of the changed property.
        /// </param>
        private void NotifyPropertyChanged(String info)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

	/// <summary>
	/// Constructor for the class. Builders must supply at the construction of
	/// objects.
	/// </summary>
	/// <param name="name">    Unique identifier of the device.</param>
	/// <param name="description">Human-readable description of the device.</param>
	/// <param name="unitName">    Unit name of the device's value.</param>
	/// <param name="maxValue">        Maximal value of the device.</param>
        internal DeviceInfo(String name, String description, String unitName, double maxValue)
        {
            // The subsystem list starts empty and is a BindingList, so bound controls see each
            // subsystem as it is added.
            this._subSystems = new BindingList<SubSystemInfo>();
            this._name                 = name;
            this._description          = description;
            this._unitName             = unitName;
            this._usage                = 0.0;
            this._maxValue             = maxValue;
        }

        /// <summary>
        /// Helper function for obtainig the object of a subsystem.
        /// </summary>
        /// <param name="name">The name (or ID) of the subsystem.</param>
        /// <returns>The reference to the asked subsystem.</returns>
        internal SubSystemInfo GetSubSystemInfo(String name)
        {
	    // The lookup is a linear search by exact, case-sensitive name; it returns the first match,
	    // so duplicate names hide every later entry.
	    foreach(SubSystemInfo ssi in this._subSystems)
	    {
                if(ssi.Name == name)
                    return ssi;
	    }
            // Null means no subsystem has that name, so callers must check the result before using
            // it.
            return null;
        }

        /// <summary>
        /// Helper function for adding an existing subsystem to the list of subsystems
        /// of the device.
        /// </summary>
        /// <param   name="info">
        /// The referende to the subsystemm which is bout to be added.
        /// </param>
        internal void AddSubSystem(SubSystemInfo info)
        {
            // No check for duplicate names is made here, even though names are meant to be unique
            // within a device.
            this._subSystems.Add(info);
        }

        #region properties
        /// <summary>
        /// Event handler for notifying changed properties of our object.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires the PropertyChanged event if there are subscribers.
        /// </summary>
        /// <param name="sender">The object whose property has changed.</param>
        /// <param name="e">Arguments of the event.</param>
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The handler is copied to a local before the null test, so a concurrent unsubscribe
            // cannot cause a null reference between the test and the call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if(handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Getter and setter for the usage member of the object.
        /// </summary>
        public double Usage
        {
            get
            {
                return this._usage;
            }
            set
            {
                this._usage = value;
                // The event is raised on every assignment, even when the value does not change.
                this.NotifyPropertyChanged("Usage");
            }
        }

        /// <summary>
        /// Getter for the maximum value of the device.
        /// </summary>
        public double MaxValue
        {
            get
            {
                return this._maxValue;
            }
        }

        /// <summary>
        /// Getter method for the name if the device.
        /// </summary>
        public String Name
        {
            get
            {
                return this._name;
            }
        }

        /// <summary>
        /// Getter method for the unit name if the device value.
        /// </summary>
        public String UnitName
        {
            get
            {
                return this._unitName;
            }
        }

        /// <summary>
        /// Getter method for the human-readable description of the device.
        /// </summary>
        public String Description
        {
            get
            {
                return this._description;
            }
        }

        /// <summary>
        /// Getter method for the subsystem collection.
        /// </summary>
        public BindingList<SubSystemInfo> SubSystems
        {
            get
            {
                return this._subSystems;
            }
        }

        /// <summary>
        /// Implementation of teh ICloneable interface.
        /// </summary>
        /// <returns>
        /// The created clone reference as an object pointer.
        /// </returns>
        public virtual object Clone()
        {
            // creating the copy of our object itself first
            DeviceInfo clone = new DeviceInfo(this._name, this._description, this._unitName, this._maxValue);

            // then copying the usage, which notifies the clone about the usage change.
            clone.Usage = this._usage;

            // copying and cloning all subssystems
            foreach(SubSystemInfo ssi in this._subSystems)
            {
                // Each subsystem is cloned as well, so the copy shares no subsystem objects with
                // the original and later usage updates do not reach it.
                clone.AddSubSystem((SubSystemInfo)ssi.Clone());
            }

            return clone;
        }
        #endregion
    }
}
