/*
 * Runs a utility's main window as a modal dialog on its own STA thread and lets callers open,
 * toggle or close it. The stored window reference doubles as the active flag: it is set when a
 * dialog starts and cleared when that dialog returns.
 */
using System.Threading;
using System.Windows;
using welvonix.utils;

namespace welvonix.Utilities.Common
{
    public abstract class UtilityBase : IUtility
    {
        private GlobalInfo _globalInfo;
        private Window _mainView;

        public abstract string Description { get; }
        public abstract string ExternalName { get; }

        protected abstract Window CreateMainView(GlobalInfo globalInfo);

        public string Name { get; set; }

        public void Init(UtilityProps props, UtilController controller, GlobalInfo info)
        {
            _globalInfo = info;
            ShowMainView();
        }

        public void ActivateOrDeActivate()
        {
            if (IsActive())
                Close();
            else
                ShowMainView();
        }

        public void Close()
        {
            if (IsActive())
                _mainView.Dispatcher.Invoke(_mainView.Close);
        }

        public bool IsActive()
        {
            return _mainView != null;
        }

        private void GuiThreadProc()
        {
            // The window is stored only if none is stored yet; otherwise this thread returns
            // without showing it.
            if (Interlocked.CompareExchange(ref _mainView, CreateMainView(_globalInfo), null) != null) return;
            // ShowDialog blocks until the window closes, so the following null marks the utility
            // inactive again.
            _mainView.ShowDialog();
            _mainView = null;
        }

        private void ShowMainView()
        {
            var t = new Thread(GuiThreadProc);
            // WPF windows need an STA thread.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }
    }
}
