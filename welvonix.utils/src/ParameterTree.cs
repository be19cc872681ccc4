using System.Threading;

namespace welvonix.utils
{
    /// <summary>
    /// encapsulating class for loclaing and getting at the staff of a data tree.
    /// </summary>
    public class ParameterTree
    {
        /// <summary>
        /// Blocks the parameter manager for acces.  If some one using the system
        /// heavely this should be called once, and unloced at the end
        /// </summary>
        public void Lock()
        {
            // This fails with a null reference if ParameterManager.init has not run or close has
            // been called.
            ParameterManager.getRef().@lock();
        }

        /// <summary>
        /// Releases the diata manager for other uses.
        /// </summary>
        public void UnLock()
        {
            // This must run on the thread that called Lock, since the monitor belongs to the
            // calling thread.
            ParameterManager.getRef().unLock();
        }

        /// <summary>
        /// nd accessor token for the data tree.
        /// </summary>
        public ParameterSet Root
        {
            get
            {
                // The root comes from the singleton each time, so after a new init this returns
                // the new tree.
                return ParameterManager.getRef().Root;
            }
        }
    }
}
