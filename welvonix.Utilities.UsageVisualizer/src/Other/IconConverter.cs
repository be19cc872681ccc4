using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace welvonix.Utilities.UsageVisualizer.Other
{
    /// <summary>
    /// Turns a device name, or a subsystem name when the ConverterParameter is "Subsystem", into its
    /// icon from the Devices folder; a name with no entry has no icon.
    /// </summary>
    public class IconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var path = IconMap.Instance.IconPath((string)value, "Subsystem".Equals(parameter));
            return path == null ? null : new BitmapImage(new Uri(path));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
