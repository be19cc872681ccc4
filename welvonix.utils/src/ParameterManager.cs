using System;
using System.Collections.Generic;
using System.Threading;

namespace welvonix.utils
{
    /// <summary>
    /// Singleton class for registering and managing all parameters in the system.
    /// </summary>
    internal sealed class ParameterManager
    {
        /// <summary>
        /// Reference to the singleton instance of the class.
        /// </summary>
        private static ParameterManager _ref = null;

        /// <summary>
        /// Constructor of the parameter manager singleton class.
        /// </summary>
        /// <remarks>
        /// This function is only called by the private init functin if not exists the
        /// reference to the singleton.
        /// </remarks>
        private ParameterManager()
        {
            // Set and parameter IDs are counted separately, so the same number can name both a set
            // and a parameter.
            this._sets = new Dictionary<ulong, ParameterSet>();
            this._currentSetID = 0;
            this._parameters = new Dictionary<ulong, Parameter>();
            this._currentParameterID = 0;

            // The root set has no owner and is created first, so it always takes ID 0; createSet
            // with an unknown ID falls back to it.
            this._root = new ParameterSet("ralrenorLib", null);
            this._root.Tag = this._currentSetID++;

            // The root is registered like any other set, so findSet(0) returns it.
            this._sets.Add(this._root.Tag, this._root);
        }

        /// <summary>
        /// Removing a parameter set from the system. All sets and parametersin the set
        /// will be deregistered warnings are not carried out here.
        /// </summary>
        /// <param name="set">The set to be deleted.</param>
        private void removeSet(ParameterSet set) 
        {
            // deleting out of the dictionary of all sets.
            this._sets.Remove(set.Tag);
            // deleting all subsets
            foreach (ParameterSet p in set.SubSets)
            {
                // The child sets are removed depth-first before this set's collections are
                // cleared; any parameter of a nested set is dropped from the dictionary as well.
                removeSet(p);
            } 
            // deleting all containing parameters
            foreach (Parameter p in set.Parameters)
            {
                this._parameters.Remove(p.Tag);
            }
            // frawing all out of the set
            set.SubSets.Clear();
            // Clearing these lists raises no events from this set; only the caller's removeSubSet
            // notifies the owner.
            set.Parameters.Clear();
        }

        /// <summary>
        /// Blocks the parameter manager for processing a big amount of tasks and/or
        /// requests.
        /// </summary>
        internal void @lock()
        {
            // This is the same monitor that createSet and the other methods take, and monitors are
            // re-entrant, so calls made on the locking thread while it is held still work, while
            // other threads wait.
            Monitor.Enter(this);
        }

        /// <summary>
        /// Releases the parameter manageer
        /// </summary>
        internal void unLock()
        {
            // Must be called on the thread that called @lock; Monitor.Exit throws otherwise.
            Monitor.Exit(this);
        }

        /// <summary>
        /// Initialization function for the parameter manager object.
        /// </summary>
        public static void init()
        {
            // Each call replaces the instance and its whole tree, and IDs start again from 0.
            _ref = new ParameterManager();
        }

        /// <summary>
        /// Deinitialization function 
        /// </summary>
        public static void close()
        {
            // After close, getRef returns null, and ParameterTree calls will fail until init is
            // run again.
            _ref = null;
        }

        /// <summary>
        /// Getter method for the access token of the singleton instance.
        /// </summary>
        /// <returns>A reference to the singleton instance.</returns>
        public static ParameterManager getRef()
        {
                return _ref;
        }

        #region properties

        // --------------------------------------------------------------------------
        // ------------------------PARAMETERSET RELATED MEMBERS----------------------
        // ---------------------------------BEGIN--------------------------------------

        /// <summary>
        /// Root reference of the whole parameter tree.
        /// </summary>
        private ParameterSet _root;

        /// <summary>
        /// Dictionary of all registered parameter sets.
        /// </summary>
        private Dictionary<ulong, ParameterSet> _sets;

        /// <summary>
        /// Unique identifier of the instance to come.
        /// </summary>
        private ulong _currentSetID;

        /// <summary>
        /// Getter method for the root parameter set.
        /// </summary>
        internal ParameterSet Root
        {
            get
            {
                return this._root;
            }
        }

        /// <summary>
        /// This method crates a new parameter set and adds it to the root parameter
        /// set of the instance or to the named root set.
        /// </summary>
        /// <param name="name">Name of the set to be created.</param>
        /// <param name="root_set"> The unique ID of the root parameter set.</param>
        /// <returns>Unique identifier of the new set.</returns>
        internal ulong createSet(string name, ulong root_set)
        {
            Monitor.Enter(this);
            ParameterSet owner;
            // If no set has that ID, the new set is attached to the root, so an unknown parent ID
            // is not reported as an error.
            this._sets.TryGetValue(root_set, out owner);
            if(owner == null)
                owner = this._root;
            ParameterSet set = new ParameterSet(name, owner);

            // The owner is notified before the new set gets its tag, so a listener that reads Tag
            // during the event sees 0.
            owner.addSubSet(set);
            set.Tag = this._currentSetID++;
            // IDs only grow and are never reused, so a released ID will not name a later set.
            this._sets.Add(set.Tag, set);

            Monitor.Exit(this);
            return set.Tag;
        }

        /// <summary>
        /// Simplified version of createSet(string name, ulong root_set);<br/> This version creates the
        /// new set at the root set of the whole parameter tree.
        /// </summary>
        /// <param name="name">The name of the set to be created.</param>
        /// <returns>Untique identifier of the created set.</returns>
        internal ulong createSet(string name)
        {
            // ID 0 is always the root, as set in the constructor.
            return this.createSet(name, 0);
        }

        /// <summary>
        /// This function helps to find a parameter set according to its unique
        /// identifier.
        /// </summary>
        /// <param name="ID">Unique identifier.</param>
        /// <returns></returns>
        internal ParameterSet findSet(ulong ID)
        {
            ParameterSet p = null;
            // The lookup takes the manager's monitor, so it waits while another thread changes
            // the dictionary.
            Monitor.Enter(this);
            bool found = this._sets.TryGetValue(ID, out p);
            Monitor.Exit(this);
            if(found)
            {
                return p;
            }
            return null;
        }

        /// <summary>
        /// This function deregisters a parameter set with all the subsets and
        /// parameters inside. Root set of the whole parameter tree cannot be unregistered.
        /// </summary>
        /// <param name="ID">The unique identifier of the set to be unregistered.</param>
        internal void releaseSet(ulong ID)
        {
            ParameterSet set = null;
            Monitor.Enter(this);
            // The root (ID 0) is left as it is.
            if(ID != 0 && this._sets.TryGetValue(ID, out set))
            {
                this.removeSet(set);
                if(set.Owner != null)
                {
                    // The owner is notified after the contents are gone, so listeners see the set
                    // already empty.
                    set.Owner.removeSubSet(set);
                }
            }
            Monitor.Exit(this);
        }
        // ====================END=PARAMETERSET RELATED MEMBERS=====================
        // =========================================================================





        // --------------------------------------------------------------------------
        // -------------------------PARAMETER RELATED MEMBERS------------------------
        // ---------------------------------BEGIN--------------------------------------

        private Dictionary<ulong, Parameter> _parameters;

        private ulong _currentParameterID;

        /// <summary>
        /// An unknown root_set falls back to the root set, and an unknown type name gives an Enum
        /// parameter.
        /// </summary>
        internal ulong createParameter(string name, string type, ulong  root_set)
        {
            Parameter p = null;
            Monitor.Enter(this);
            // search the root set in the registered parameter sets.
            ParameterSet set;
            this._sets.TryGetValue(root_set, out set);
            if(set == null) // no: use the root parameter set instead
                set = this._root;

            // create the new parameter according to th type.
            ParameterType val = ParameterInfo.determineType(type);
            if (val == ParameterType.Bool)
            {
                p = new ParameterBool(name, new ParameterInfo_Bool(type), set);
            }
            else if (val == ParameterType.Double)
            {
                p = new ParameterDouble(name, new ParameterInfo_Double(type), set);
            }
            else if (val == ParameterType.Enum)
            {
                p = new ParameterEnum(name, new ParameterInfo_Enum(type), set);
            }
            else if (val == ParameterType.Int64)
            {
                p = new ParameterInt64(name, new ParameterInfo_Int64(type), set);
            }
            else if (val == ParameterType.String)
            {
                p = new ParameterString(name, new ParameterInfo_String(type), set);
            }
            else
            {
                p = new ParameterVoid(name, new ParameterInfo_Void(type), set);
            }

            // adding the parameter to the set.
            set.addParameter(p);

            // sdding it to my own dictionary and attach unique ID to it.
            p.Tag = this._currentParameterID++;
            this._parameters.Add(p.Tag, p);
            Monitor.Exit(this);

            // return the ID of the parameter
            return p.Tag;
        }

        internal ulong createParameter(string name, string type)
        {
            // 0 is the ID of the root set, so this overload puts the parameter at the top level.
            return this.createParameter(name, type, 0);
        }

        internal Parameter findParameter(ulong ID)
        {
            Parameter p;
            // The lookup takes the manager's monitor, so it waits while another thread changes
            // the dictionary.
            Monitor.Enter(this);
            bool found = this._parameters.TryGetValue(ID, out p);
            Monitor.Exit(this);
            if(found)
            {
                // return the register reference
                return p;
            }
            return null;
        }

        internal void releaseParameter(ulong ID)
        {
            Parameter p;
            Monitor.Enter(this);
            this._parameters.TryGetValue(ID, out p);
            if(p != null)
            {
                // The dictionary entry is removed before the owner is notified, so findParameter
                // already returns null when listeners run.
                this._parameters.Remove(ID);
                if(p.Owner != null)
                {
                    p.Owner.removeParameter(p);
                }
            }
            Monitor.Exit(this);
        }
        // ====================END=PARAMETER RELATED MEMBERS========================
        // =========================================================================
        #endregion
    }
}
