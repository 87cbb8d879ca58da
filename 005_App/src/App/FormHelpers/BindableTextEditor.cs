namespace App.FormHelpers
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using App.Strings;

    public class BindableTextEditor : UserControl, IComponentConnector
    {
        internal BindableTextEditor RootEditor;
        internal TextBox ValueTextBox;
        private bool _contentLoaded;
        public static DependencyProperty PlaceholderProperty;
        public static DependencyProperty HeaderProperty;
        public static DependencyProperty EditorBrushProperty;

        static BindableTextEditor()
        {
            PlaceholderProperty = DependencyProperty.Register(StringTable.CachedString675(), typeof(string), typeof(BindableTextEditor), (PropertyMetadata)new UIPropertyMetadata());
            HeaderProperty = DependencyProperty.Register(StringTable.CachedString676(), typeof(string), typeof(BindableTextEditor));
            EditorBrushProperty = DependencyProperty.Register(StringTable.CachedString677(), typeof(Brush), typeof(BindableTextEditor));

        }

        public BindableTextEditor()
        {
            InitializeComponent();
        }

        public Brush EditorBrush
        {
            get
            {
                return (Brush)GetValue(EditorBrushProperty);
            }
            set
            {
                SetValue(EditorBrushProperty, value);
            }
        }

        public string HeaderText
        {
            get
            {
                return (string)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }

        public string Placeholder
        {
            get
            {
                return (string)GetValue(PlaceholderProperty);
            }
            set
            {
                SetValue(PlaceholderProperty, value);
            }
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            Uri resourceLocator = new Uri(StringTable.CachedString674(), UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    RootEditor = (BindableTextEditor)target;
                    break;
                case 2:
                    ValueTextBox = (TextBox)target;
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }
    }
}
