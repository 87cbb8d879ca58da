// The empty-text tag review window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App.Codes;
using App.ElementExport;
using App.Strings;
using CategoryEditor;
using RevitTagging;
using VisualHelpers;
using WindowServices;

namespace TagCommands
{
    /// <summary>
    /// Family list window; requests actions from the host through an external event.
    /// </summary>
    public class ItemListWindow : Window, System.Windows.Markup.IComponentConnector,
        System.Windows.Markup.IStyleConnector
    {
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string          _selection;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private ChannelKind     _windowAction;

        private bool                      _selfSelectionToggle;
        private ItemListViewModel         itemsViewModel;
        internal DataGrid                 itemGrid;
        internal Button                   checkAllButton;
        internal Button                   uncheckAllButton;
        internal Button                   applyButton;
        internal Button                   resetButton;
        private bool                      _contentLoaded;
        public string FilePath { get => _selection; set => _selection = value; }
        public ChannelKind PendingAction { get => _windowAction; set => _windowAction = value; }
        private static Guid _placementId = Guid.NewGuid();

        /// <summary>
        /// Instantiate WPF control object.
        /// </summary>
        public ItemListWindow ( List<FamilyViewInfo> items ) {
            InitializeComponent();
            itemsViewModel   = new ItemListViewModel( items );
            this.DataContext = itemsViewModel;

            var path = Fentetor.App.cFe.Document?.PathName;
            if ( !string.IsNullOrEmpty( path ) ) FilePath = path;
        }

        /// <summary> Request the action for the double-clicked row. </summary>
        private void RowDoubleClick
                ( object sender, MouseButtonEventArgs e ) {
            var row = TreeHelper.FindParent<DataGridRow>(
                (DependencyObject)e.OriginalSource );
            if ( row == null ) return;
            itemsViewModel.SelectedItem = row.DataContext as FamilyViewInfo;
            this.PendingAction = ChannelKind.Extended;
            Fentetor.App.ModelessEvent.Raise( this );
        }

        private void GridSelectionChanged
                ( object sender, SelectionChangedEventArgs e ) {
            if ( e == null ) return;
            if ( itemGrid.SelectedItems.Count > 0 ) {
                itemsViewModel.HasSelection = true;
                this.PendingAction = ChannelKind.Reserved;
                Fentetor.App.ModelessEvent.Raise( this );
                itemGrid.ScrollIntoView( itemGrid.SelectedItem );
            }

            var addedItems   = e.AddedItems?.Cast<PageEntry>()
                               .ToList();
            var removedItems = e.RemovedItems?.Cast<PageEntry>()
                               .ToList();
            TagExtensions5.SyncSelectionState(
                itemsViewModel.Items, addedItems, removedItems );
            e.Handled = true;
        }

        private void ClickReset
                ( object sender, RoutedEventArgs e ) {
            this.PendingAction = ChannelKind.Legacy;
            Fentetor.App.ModelessEvent.Raise( this );
        }

        private void ClickApply
                ( object sender, RoutedEventArgs e ) {
            this.PendingAction = ChannelKind.Active;
            Fentetor.App.ModelessEvent.Raise( this );
        }

        private void ClickCheckAll
                ( object sender, RoutedEventArgs e ) {
            itemsViewModel.Items.ToList().ForEach( item => item.IsChecked = true );
        }

        private void ClickUncheckAll
                ( object sender, RoutedEventArgs e ) {
            itemsViewModel.Items.ToList().ForEach( item => item.IsChecked = false );
        }

        private void ClickClear
                ( object sender, RoutedEventArgs e ) {
            SetSelectedChecked( false );
        }

        private void ClickAll
                ( object sender, RoutedEventArgs e ) {
            SetSelectedChecked( true );
        }

        /// <summary> Apply the check state to all selected rows. </summary>
        private void SetSelectedChecked ( bool state ) {
            if ( _selfSelectionToggle ) return;
            foreach ( FamilyViewInfo item in
                     itemsViewModel.Items ) {
                if ( !item.IsSelected ) continue;
                _selfSelectionToggle = true;
                item.IsChecked       = state;
                _selfSelectionToggle = false;
            }
        }

        private void WindowClosing
                ( object sender, CancelEventArgs e ) {
            Fentetor.App.cFe.WindowPlacement
                     .SavePlacement( this, _placementId );
            this.PendingAction = ChannelKind.Custom;
            Fentetor.App.ModelessEvent.Raise( this );
        }

        private void WindowClosed ( object sender, EventArgs e ) {
            Fentetor.App.progressWindowSingle = null;
        }

        private void WindowSourceInitialized ( object sender, EventArgs e ) {
            Fentetor.App.cFe.WindowPlacement
                     .RestorePlacement( this, _placementId );
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode(
            "PresentationBuildTasks", "10.0.12.0")]
        public void InitializeComponent() {
            if ( _contentLoaded ) return;
            _contentLoaded = true;
            var resourceLocater = new Uri(StringTable.LazyString109(), UriKind.Relative);
            Application.LoadComponent( (object)this, resourceLocater );
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode(
            "PresentationBuildTasks", "10.0.12.0")]
        internal Delegate CreateDelegate ( Type delegateType, string handler ) {
            return Delegate.CreateDelegate( delegateType, (object)this, handler );
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode(
            "PresentationBuildTasks", "10.0.12.0")]
        [System.ComponentModel.EditorBrowsable(
            System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect
                ( int connectionId, object target ) {
            switch ( connectionId ) {
            case 1:
                ((ItemListWindow)target).Closing += new
                        CancelEventHandler( WindowClosing );
                ((ItemListWindow)target).Closed += new
                        EventHandler( WindowClosed );
                ((ItemListWindow)target).SourceInitialized += new
                        EventHandler( WindowSourceInitialized );
                break;
            case 2:
                itemGrid = (DataGrid)target;
                itemGrid.SelectionChanged += new
                        SelectionChangedEventHandler
                        ( GridSelectionChanged );
                itemGrid.MouseDoubleClick += new
                        MouseButtonEventHandler
                        ( RowDoubleClick );
                break;
            case 4:
                checkAllButton = (Button)target;
                checkAllButton.Click += new RoutedEventHandler(
                    ClickCheckAll );
                break;
            case 5:
                uncheckAllButton = (Button)target;
                uncheckAllButton.Click += new RoutedEventHandler(
                    ClickUncheckAll );
                break;
            case 6:
                applyButton = (Button)target;
                applyButton.Click += new RoutedEventHandler(
                    ClickApply );
                break;
            case 7:
                resetButton = (Button)target;
                resetButton.Click += new RoutedEventHandler(
                    ClickReset );
                break;

            default:
                _contentLoaded = true;
                break;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode(
            "PresentationBuildTasks", "10.0.12.0")]
        [System.ComponentModel.EditorBrowsable(
            System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect
                ( int connectionId, object target ) {
            switch ( connectionId ) {
            case 3:
                ((System.Windows.Controls.CheckBox)target).Unchecked += new
                        RoutedEventHandler( ClickClear );
                ((System.Windows.Controls.CheckBox)target).Checked += new
                        RoutedEventHandler( ClickAll );
                break;
            }
        }
    }
}
