using System.Threading;

namespace ralrenor.threads.win32
{
    /// <summary>
    /// A re-entrant critical section on the monitor of the object.
    /// </summary>
    internal class Win32FastCriticalSection
    {
        public void Enter()
        {
            Monitor.Enter(this);
        }

        public void Leave()
        {
            Monitor.Exit(this);
        }
    }
}
