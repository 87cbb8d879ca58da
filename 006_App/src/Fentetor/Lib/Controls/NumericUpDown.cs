using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Fentetor.Lib.Controls
{
    /// <summary>
    /// A number box with up and down buttons (used by the settings editor
    /// TagCommands.MainWindow): Value, kept between Minimum and Maximum,
    /// stepped by Increment; typed text that is no number is put back to the value.
    /// </summary>
    public class NumericUpDown : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        private readonly TextBox text = new TextBox { MinWidth = 40 };

        public NumericUpDown()
        {
            var up = new Button { Content = "+" };
            var down = new Button { Content = "-" };
            up.Click += (s, e) => Value += Increment;
            down.Click += (s, e) => Value -= Increment;
            text.LostFocus += (s, e) => ReadText();
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(text);
            panel.Children.Add(up);
            panel.Children.Add(down);
            Content = panel;
            ShowValue();
        }

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        public double Minimum { get; set; } = double.MinValue;

        public double Maximum { get; set; } = double.MaxValue;

        public double Increment { get; set; } = 1d;

        private void ReadText()
        {
            if (double.TryParse(text.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double typed))
                Value = typed;
            ShowValue();
        }

        private void ShowValue() => text.Text = Value.ToString(CultureInfo.CurrentCulture);

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((NumericUpDown)d).ShowValue();

        private static object CoerceValue(DependencyObject d, object value)
        {
            var control = (NumericUpDown)d;
            return Math.Max(control.Minimum, Math.Min(control.Maximum, (double)value));
        }
    }
}
