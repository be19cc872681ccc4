/*
 * Code-behind that only loads this control's XAML-defined layout.
 */
using System.Windows.Controls;

namespace welvonix.Utilities.UsageVisualizer.View
{
	public partial class DeviceUsageTabView : UserControl
	{
		public DeviceUsageTabView()
		{
			InitializeComponent();
		}
	}
}
