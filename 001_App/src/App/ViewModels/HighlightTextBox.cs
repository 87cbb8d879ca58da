/*
 * A user control whose Title, Text and HighlightBrush values live in dependency properties, so
 * markup can bind or style them; each CLR property only wraps GetValue and SetValue, and the
 * constructor loads the control's markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static Resources.StringTable;

namespace App.ViewModels
{
    public partial class HighlightTextBox : UserControl
    {
        public HighlightTextBox() {
            InitializeComponent();
        }

        public Brush HighlightBrush {
            get => (Brush)this.GetValue(HighlightBrushProperty);
            set => this.SetValue(HighlightBrushProperty, value);
        }

        public string Text {
            get => (string)this.GetValue(TextProperty);
            set => this.SetValue(TextProperty, value);
        }

        public string Title {
            get => (string)this.GetValue(TitleProperty);
            set => this.SetValue(TitleProperty, value);
        }

        /// <summary>
        /// The three names come from the string table, and because no default value is given, each
        /// property starts as null.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register(GetCachedText661(), typeof(string), typeof(HighlightTextBox), new UIPropertyMetadata());
        public static DependencyProperty TextProperty = DependencyProperty.Register(GetCachedText662(), typeof(string), typeof(HighlightTextBox));
        public static DependencyProperty HighlightBrushProperty = DependencyProperty.Register(GetCachedText663(), typeof(Brush), typeof(HighlightTextBox));
    }
}
