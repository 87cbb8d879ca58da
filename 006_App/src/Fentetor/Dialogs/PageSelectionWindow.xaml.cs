using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Navigation;
using App.Codes;
using App.ElementExport;
using App.Strings;
using RevitTagging;
using VisualHelpers;
using CategoryEditor;
using TagCommands;

namespace Fentetor.Dialogs
{
    public class PageSelectionWindow
      : Window, IComponentConnector
    {
        private static Guid windowId = Guid.NewGuid();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string documentPath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ChannelKind result;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PageListViewModel viewModel;

        internal DataGrid PagesGrid;
        internal Button OkButton;
        internal Button ExportButton;
        internal Button CancelButton;
        internal Button PreviewButton;
        internal Button SaveButton;
        private bool contentLoaded;

        public string DocumentPath { get => documentPath; set => documentPath = value; }

        public ChannelKind Result { get => result; set => result = value; }

        private PageListViewModel ViewModel { get => viewModel; set => viewModel = value; }

        public PageSelectionWindow(
          List<TagViewEntry> entries,
          FilterSet filterSet,
          bool firstOption,
          bool secondOption)
        {
            InitializeComponent();
            ViewModel = new PageListViewModel(entries, filterSet, firstOption);
            DataContext = ViewModel;
            string pathName = Fentetor.App.cFe.Document?.PathName;
            if (!string.IsNullOrEmpty(pathName))
                DocumentPath = pathName;
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            if (WarnIfNothingSelected())
                return;
            Result = ChannelKind.Standard;
            Fentetor.App.DialogEvent.Raise(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (WarnIfNothingSelected())
                return;
            Result = ChannelKind.Compact;
            Fentetor.App.DialogEvent.Raise(this);
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            Result = ChannelKind.Legacy;
            Fentetor.App.DialogEvent.Raise(this);
        }

        private void OnGridDoubleClick(
          object sender,
          MouseButtonEventArgs e)
        {
            DataGridRow row = TreeHelper.FindParent<DataGridRow>((DependencyObject)e.OriginalSource);
            if (row == null)
                return;
            ViewModel.ActiveEntry = row.DataContext as TagViewEntry;
            Result = ChannelKind.Extended;
            Fentetor.App.DialogEvent.Raise(this);
        }

        private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e == null)
                return;
            if (PagesGrid.SelectedItems.Count > 0)
            {
                Result = ChannelKind.Reserved;
                Fentetor.App.DialogEvent.Raise(this);
                if (PagesGrid.SelectedItems.Count == 1)
                    PagesGrid.ScrollIntoView(PagesGrid.SelectedItem);
            }
            TagExtensions5.SyncSelectionState(ViewModel.ComponentResults, e.AddedItems?.Cast<PageEntry>().ToList(), e.RemovedItems?.Cast<PageEntry>().ToList());
            e.Handled = true;
        }

        private void OnHyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            MainWindow mainWindow = new MainWindow();
            mainWindow.Owner = this;
            if (!mainWindow.ShowDialog().GetValueOrDefault())
                return;
            MessageBox.Show(
              this,
              StringTable.LazyString110(),
              StringTable.LazyString111(),
              MessageBoxButton.OK,
              MessageBoxImage.Exclamation);
        }

        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            if (WarnIfNothingSelected())
                return;
            Result = ChannelKind.Archived;
            Fentetor.App.DialogEvent.Raise(this);
        }

        private void OnPreviewClick(object sender, RoutedEventArgs e)
        {
            if (WarnIfNothingSelected())
                return;
            Result = ChannelKind.Locked;
            Fentetor.App.DialogEvent.Raise(this);
        }

        private bool WarnIfNothingSelected()
        {
            if (ViewModel.ComponentResults.Any(entry => entry.IsSelected))
                return false;
            MessageBox.Show(
            this,
            StringTable.LazyString112(),
            StringTable.LazyString113(),
            MessageBoxButton.OK,
            MessageBoxImage.Exclamation);
            return true;
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            Fentetor.App.cFe.WindowPlacement.SavePlacement(this, windowId);
            Result = ChannelKind.Custom;
            Fentetor.App.DialogEvent.Raise(this);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            Fentetor.App.PageWindow = null;
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            Fentetor.App.cFe.WindowPlacement.RestorePlacement(this, windowId);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.12.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
                return;
            contentLoaded = true;
            Application.LoadComponent(this, new Uri(StringTable.LazyString114(), UriKind.Relative));
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.12.0")]
        internal Delegate CreateHandler(Type delegateType, string handler) => Delegate.CreateDelegate(delegateType, this, handler);

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.12.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    PageSelectionWindow window = (PageSelectionWindow)target;
                    window.Closing += new CancelEventHandler(OnWindowClosing);
                    window.Closed += new EventHandler(OnWindowClosed);
                    window.SourceInitialized += new EventHandler(OnSourceInitialized);
                    break;
                case 2:
                    ((Hyperlink)target).RequestNavigate += new RequestNavigateEventHandler(OnHyperlinkRequestNavigate);
                    break;
                case 3:
                    PagesGrid = (DataGrid)target;
                    PagesGrid.SelectionChanged += new SelectionChangedEventHandler(OnGridSelectionChanged);
                    PagesGrid.MouseDoubleClick += new MouseButtonEventHandler(OnGridDoubleClick);
                    break;
                case 4:
                    OkButton = (Button)target;
                    OkButton.Click += new RoutedEventHandler(OnOkClick);
                    break;
                case 5:
                    ExportButton = (Button)target;
                    ExportButton.Click += new RoutedEventHandler(OnExportClick);
                    break;
                case 6:
                    CancelButton = (Button)target;
                    CancelButton.Click += new RoutedEventHandler(OnCancelClick);
                    break;
                case 7:
                    PreviewButton = (Button)target;
                    PreviewButton.Click += new RoutedEventHandler(OnPreviewClick);
                    break;
                case 8:
                    SaveButton = (Button)target;
                    SaveButton.Click += new RoutedEventHandler(OnSaveClick);
                    break;
                default:
                    contentLoaded = true;
                    break;
            }
        }
    }
}
