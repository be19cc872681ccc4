/*
 * Shows a bar whose height follows the Percentage dependency property. Each change to Percentage
 * starts a half-second animation of BarTransform's vertical scale toward the new value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace welvonix.Utilities.UsageVisualizer.Other.Controls
{
    public partial class BarGraph : UserControl
    {
        /// <summary>
        /// Defaults to 0, so a new bar starts collapsed; PercentageChanged runs on every value
        /// change.
        /// </summary>
        public static readonly DependencyProperty PercentageProperty = DependencyProperty.Register(
            "Percentage",
            typeof(double),
            typeof(BarGraph), new PropertyMetadata(0d, PercentageChanged));

        private static readonly TimeSpan AnimationDuration = TimeSpan.FromSeconds(0.5);

        public BarGraph()
        {
            InitializeComponent();
        }

        public double Percentage
        {
            get { return (double)GetValue(PercentageProperty); }
            set { SetValue(PercentageProperty, value); }
        }

        private static void PercentageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bargraph = (BarGraph)d;
            // The animation sets only a To value, so it starts from the bar's current animated
            // scale, and a change made mid-animation takes over smoothly from there.
            bargraph.BarTransform.BeginAnimation(System.Windows.Media.Media3D.ScaleTransform3D.ScaleYProperty,
                                                    new DoubleAnimation(bargraph.Percentage, AnimationDuration));
        }
    }
}
