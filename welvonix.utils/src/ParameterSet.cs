using System.ComponentModel;
using System.Collections.Specialized;

namespace welvonix.utils
{
    /// <summary>
    /// Data and chareteristic ocllcetion of parameters.
    /// Implementing intterface INotifySollecionChanged.
    /// </summary>
    public class ParameterSet : INotifyCollectionChanged
    {
        /// <summary>
        /// Reference to the owner of the set.
        /// </summary>
        private ParameterSet                 _owner;
        /// <summary>
        /// Name of the set.
        /// </summary>
        private string                       _name;
        /// <summary>
        /// Collection of paramters.
        /// </summary>
        private BindingList<Parameter>       _parameters;
        /// <summary>
        /// Collection of subsets.
        /// </summary>
        private BindingList<ParameterSet>    _sets;
        /// <summary>
        /// Unique identifier of the set. Can coincide with the pointer values.
        /// </summary>
        private ulong _tag;

        /// <summary>
        /// This constructor is accessable out of the parameter master package only.
        /// </summary>
        /// <param name="name">The name of the set</param>
        /// <param name="owner">Reference to the owner set.</param>
        internal ParameterSet(string name, ParameterSet owner)
        {
            // A null owner marks a top-level set; change events are then raised on this set only.
            this._owner   = owner;
            this._name    = name;
            this._parameters = new BindingList<Parameter>();
            this._sets       = new BindingList<ParameterSet>();
        }

        /// <summary>
        /// This function is to be called by the subsets itself if a change of any kind
        /// happens in the subset heiarchy.
        /// </summary>
        /// <param name="action">Character of the change; listeners get it as a Reset.</param>
        internal void onChange(NotifyCollectionChangedAction action)
        {
            // The event goes to this set and its direct owner only, not to sets further up the
            // tree. No changed item is known here, so any action is raised as a Reset.
            raise_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            if(this._owner != null)
            {
                this._owner.raise_CollectionChanged(this._owner, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Helpter method for add a new parameter to the staff of the set.
        /// </summary>
        /// <param name="p">A reference to the parameter.</param>
        internal void addParameter(Parameter p)
        {

            this._parameters.Add(p);
            // Reset is raised instead of an Add carrying the item, so listeners must reread the
            // whole collection.
            this.raise_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            if(this._owner != null)
            {
                // The owner is told as well, so a view bound to the parent refreshes when a child
                // set's parameters change; the grandparent is not told.
                this._owner.raise_CollectionChanged(this._owner, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Helper method for removing a parameter from the staff of the set.
        /// </summary>
        /// <param name="p">A reference to the parameter.</param>
        internal void removeParameter(Parameter p)
        {
            // If the parameter is not in the set, Remove does nothing but the Reset events are
            // still raised.
            this._parameters.Remove(p);
            this.raise_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            if(this._owner != null)
            {
                this._owner.raise_CollectionChanged(this._owner, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Helper method for adding a new subset to the staff of the set.
        /// </summary>
        /// <param name="set">Reference to the set.</param>
        internal void addSubSet(ParameterSet set)
        {
            // The subset is not checked for duplicates; its owner was already fixed when it was
            // constructed.
            this._sets.Add(set);
            this.raise_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            if(this._owner != null)
            {
                this._owner.raise_CollectionChanged(this._owner, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Helper method for removing a set from the set.
        /// </summary>
        /// <param name="set">Reference to the set.</param>
        internal void removeSubSet(ParameterSet set)
        {
            // Removing a subset that is not present still raises the Reset events.
            this._sets.Remove(set);
            this.raise_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            if(this._owner != null)
            {
                this._owner.raise_CollectionChanged(this._owner, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Getter and setter for the _tag.
        /// </summary>
        internal ulong Tag
        {
            get
            {
                return this._tag;
            }
            set
            {
                this._tag = value;
            }
        }

        #region properties
        /// <summary>
        /// Event for notifying changes in the collections of the set.
        /// </summary>
        public virtual event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Fires the CollectionChanged event if there are subscribers.
        /// </summary>
        /// <param name="sender">The set which has changed.</param>
        /// <param name="e">Arguments of the event.</param>
        protected virtual void raise_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Copying the handler to a local guards against an unsubscribe on another thread
            // between the null test and the call.
            NotifyCollectionChangedEventHandler handler = this.CollectionChanged;
            if(handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Getter method for the name of the set.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
        }

        /// <summary>
        /// Getter method for the owner of the set.
        /// </summary>
        public ParameterSet Owner
        {
            get
            {
                return this._owner;
            }
        }

        /// <summary>
        /// Getter method for the parameter staff of the set.
        /// </summary>
        public BindingList<Parameter> Parameters
        {
            get
            {
                return this._parameters;
            }
        }

        /// <summary>
        /// Getter method for the set staff of the set.
        /// </summary>
        public BindingList<ParameterSet> SubSets
        {
            get
            {
                return this._sets;
            }
        }
        #endregion
    }
}
