using System.Threading;
using System.Windows.Forms;

namespace ttg.services
{
    /// <summary>
    /// Runs the main frame on a background STA thread of its own.
    /// </summary>
    internal static class GuiThread
    {
        private static MainFrame _frame;

        /// <summary>
        /// Shows the main frame: the first call, or the first after the user closed it, makes a new
        /// one; later calls bring it to the front.
        /// </summary>
        internal static MainFrame CreateWindow()
        {
            lock (typeof(GuiThread))
            {
                if (_frame != null && !_frame.IsDisposed)
                {
                    _frame.BeginInvoke(new MethodInvoker(_frame.Activate));
                    return _frame;
                }

                ManualResetEvent shown = new ManualResetEvent(false);
                Thread t = new Thread(() =>
                {
                    _frame = new MainFrame();
                    _frame.Load += delegate { shown.Set(); };
                    Application.Run(_frame);
                });
                t.SetApartmentState(ApartmentState.STA);
                t.IsBackground = true;
                t.Start();
                // The frame can take calls once its handle exists, at Load.
                shown.WaitOne();
                return _frame;
            }
        }
    }
}
