using System;
using System.ComponentModel;

namespace welvonix.utils
{
    /// <summary>
    /// This class holds data about one (monitored) subsystem of a device. Usage
    /// value is normalized to the maximal value of the device. Instantiation of
    /// such objects is the responsibility of the device buils.
    /// Implementes the INotifyPropertyChanged interface - dataBinding can be used
    /// standard way.
    /// </summary>
    public class SubSystemInfo : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Unique identifier (or name) of a subsystem. All names must be unique on
        /// device level.
        /// </summary>
        private string             _name;
        /// <summary>
        /// The current utilization value (normalized to _maxValue) The property nomally
        /// assinged by the builder on each refresh cycle.
        /// </summary>
        private double _usage;
        /// <summary>
        /// The maximal value of the subsystem. The property is assigned by the
        /// builder at the construction of the object.
        /// </summary>
        private double _maxValue;
        /// <summary>
        /// Unit name of the subsystem. The property normally assigned by teh builder once
        /// at the construction of the object.
        /// </summary>
        private string             _unitName;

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
        /// <param   name="name">               Unique identifier of the subsystem.</param>
        /// <param   name="unitName">  The name of the unit vor the subsystem's value.</param>
        /// <param   name="maxValue">             The maximal value of the subsystem.</param>
        internal SubSystemInfo(string name, string unitName, double maxValue)
        {
            this._name    = name;
            this._unitName             = unitName;
            this._maxValue             = maxValue;
            // Usage starts at zero and is meant as a fraction of MaxValue, so a fresh subsystem
            // reports no load until the builder sets it.
            this._usage   = 0.0;   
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
            // The delegate is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if(handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Getter method for the name of the subsystem.
        /// </summary>
        public String Name
        {
            get
            {
                return this._name;
            }
        }

        /// <summary>
        /// Getter method for the unit name of the value of ther subsystem.
        /// </summary>
        public String UnitName
        {
            get
            {
                return this._unitName;
            }
        }

        /// <summary>
        /// Getter and setter for teh usage value of the subsystem. The setter is used
        /// commonly on each refresh cycle by the module builders. DataBinding attachment
        /// is also served.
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
                // The event is raised on every set, even when the new value equals the old one, so
                // bound views refresh once per refresh cycle.
                this.NotifyPropertyChanged("Usage");
            }
        }

        /// <summary>
        /// Getter for the maximum value of the subsystem.
        /// </summary>
        public double MaxValue
        {
            get
            {
                return this._maxValue;
            }
        }
        #endregion

        /// <summary>
        /// helper function to create sensible string representation for the object
        /// fro debug and error messages
        /// </summary>
        /// <returns>String reprwsntation of teh object.</returns>
        public override String ToString()
        {   
            // Usage is a fraction, so it is scaled back to units for display: with MaxValue 2000
            // and Usage 0.25 this prints "name: 500.00 unit".
            return String.Format("{0}: {1:N} {2}", this._name, this._maxValue * this._usage, this._unitName);
        }

        /// <summary>
        /// The clone is a new object with no subscribers, so handlers attached to the original are
        /// not carried over.
        /// </summary>
        public virtual object Clone()
        {
            // creating the object copy first
            SubSystemInfo clone = new SubSystemInfo(this._name, this._unitName, this._maxValue);

            // setting the usage as it was in the original object.
            clone._usage = this._usage;

            // notifying subscribers about the change. first the object.
            clone.NotifyPropertyChanged("Usage");

            // exiting after teh object copy
            return clone;
        }
    }
}
