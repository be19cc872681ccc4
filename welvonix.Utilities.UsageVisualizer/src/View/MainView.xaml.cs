/*
 * Main window that hides instead of closing, so the same instance stays alive and can be shown
 * again.
 */
using System.ComponentModel;
using System.Windows;

namespace welvonix.Utilities.UsageVisualizer.View
{
	public partial class MainView : Window
	{
		public MainView()
		{
			InitializeComponent();
		}

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            e.Cancel = true;
            Hide();
        }
	}
}
