/*
 * Holds one named string setting that belongs to a ParameterSet, with a Win32 critical section
 * guarding its fields so writers and readers on different threads can share it. A write must first
 * pass the Info check. It then either replaces the value and raises PropertyChanged under the
 * dependency property name, or, while locked, waits in a buffer until unLock applies it. The
 * modified flag is set by each applied write and cleared only by ValueGet(true), so wasModified
 * tells a poller whether an unread value is pending.
 */
using System;
using ralrenor; 
using System.ComponentModel;
using ralrenor.threads.win32;
using System.Windows;
using System.Runtime.CompilerServices;

namespace welvonix.utils
{
    public class Parameter : INotifyPropertyChanged, IDisposable
    {
        private ParameterSet _owner;
        private ParameterInfo _info;
        private string value;
        private string buffer;
        private string name;
        private string _depPropertyName;
        private bool should_apply;
        private bool was_modified;
        private bool is_locked;
        private bool is_read_only;
        private Win32FastCriticalSection locker;
        private ulong _tag;

        internal Parameter(string name, ParameterInfo info, ParameterSet owner, string depPropertyName)
        {
            _owner = owner;
            _info = info;
            value = "";
            buffer = "";
            this.name = name;
            _depPropertyName = depPropertyName;
            locker = new Win32FastCriticalSection();
            should_apply = false;
            // Starts true, so the first wasModified check reports the initial empty value as
            // unread.
            was_modified = true;
            is_locked = false;
            is_read_only = false;
        }

        internal ulong Tag { get { return _tag; } set { _tag = value; } }

        internal void onPropertyChange(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        public string Name { get { return name; } }
        public ParameterSet Owner { get { return _owner; } }
        public ParameterInfo Info { get { return _info; } }

        /// <summary>
        /// Writes made through this setter are dropped without notice while ReadOnly is set;
        /// internal callers of ValueSet skip this check.
        /// </summary>
        public string Value { set { if (!is_read_only) ValueSet(value); } }

        public bool ReadOnly
        {
            get
            {
                return is_read_only;
            }

            internal set
            {
                is_read_only = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ReadOnly"));
                }

            }
        }

        /// <summary>
        /// A value that Info refuses changes nothing. While the parameter is locked the value is
        /// kept back until unLock.
        /// </summary>
        internal void ValueSet(string value)
        {
            if (!_info.CanBeAssigned(value))
                return;
            locker.Enter();
            // Only a direct write notifies here; a buffered write notifies later, from unLock.
            bool changed = !is_locked;
            if (is_locked)
            {
                buffer = value;
                should_apply = true;
            }
            else
            {
                this.value = value;
                was_modified = true;
            }
            locker.Leave();
            // Raised after Leave, so handlers run outside the critical section.
            if (changed)
                onPropertyChange(_depPropertyName);
        }

        /// <summary>
        /// The host's read (reset true) also clears the modified flag.
        /// </summary>
        internal string ValueGet(bool reset)
        {
            locker.Enter();
            string ret = value;
            if (reset)
                was_modified = false;
            locker.Leave();
            return ret;
        }

        internal void @lock()
        {
            locker.Enter();
            is_locked = true;
            locker.Leave();
        }

        /// <summary>
        /// A value set while locked is applied now.
        /// </summary>
        internal void unLock()
        {
            locker.Enter();
            // Several writes made while locked leave only the last in the buffer, which is applied
            // once; an unLock with nothing pending raises no event.
            bool changed = should_apply;
            is_locked = false;
            if (should_apply)
            {
                value = buffer;
                should_apply = false;
                was_modified = true;
            }
            locker.Leave();
            if (changed)
                onPropertyChange(_depPropertyName);
        }

        internal bool wasModified()
        {
            locker.Enter();
            bool ret = was_modified;
            locker.Leave();
            return ret;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                PropertyChanged = null;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
