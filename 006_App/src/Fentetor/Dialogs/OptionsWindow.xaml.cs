using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using App.Codes;
using App.Strings;
using RevitTagging;
using CategoryEditor;

namespace Fentetor.Dialogs
{
    public class OptionsWindow
      : Window, IComponentConnector
    {
        private static Guid windowId = Guid.NewGuid();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ChannelKind result;

        private SettingsViewModel viewModel;

        internal ToggleButton FirstToggle;
        internal ToggleButton SecondToggle;
        internal Button CloseButton;
        private bool contentLoaded;

        public ChannelKind Result { get => result; set => result = value; }

        public OptionsWindow()
        {
            InitializeComponent();
            viewModel = TagExtensions4.ToDimensionModel(Fentetor.App.DimensionSettings);
            DataContext = viewModel;
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Result = ChannelKind.Retired;
            Fentetor.App.DialogEvent.Raise(this);
            Close();
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            Fentetor.App.cFe.WindowPlacement.SavePlacement(this, windowId);
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            Fentetor.App.cFe.WindowPlacement.RestorePlacement(this, windowId);
        }

        private void OnNumericPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            bool isInt = int.TryParse(e.Text, out _);
            bool isAdditionalChar =  e.Text == StringTable.LazyString104() && !textBox.Text.Contains(StringTable.LazyString104());
            if (!isInt && !isAdditionalChar)
            {
                e.Handled = true;
            }
                
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.12.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
                return;
            contentLoaded = true;
            Application.LoadComponent(this, new Uri(StringTable.LazyString115(), UriKind.Relative));
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.12.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    OptionsWindow window = (OptionsWindow)target;
                    window.Closing += new CancelEventHandler(OnWindowClosing);
                    window.SourceInitialized += new EventHandler(OnSourceInitialized);
                    break;
                case 2:
                    ((TextBox)target).PreviewTextInput += new TextCompositionEventHandler(OnNumericPreviewTextInput);
                    break;
                case 3:
                    FirstToggle = (ToggleButton)target;
                    break;
                case 4:
                    SecondToggle = (ToggleButton)target;
                    break;
                case 5:
                    CloseButton = (Button)target;
                    CloseButton.Click += new RoutedEventHandler(OnCloseClick);
                    break;
                default:
                    contentLoaded = true;
                    break;
            }
        }
    }
}
