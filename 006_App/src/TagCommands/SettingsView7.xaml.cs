using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using App.Codes;
using App.ElementExport;
using App.Strings;
using CategoryEditor;
using RevitTagging;
using Sessions;
using SettingsModels;
using VisualHelpers;
using WindowServices;
using LinkLauncher = global::App.Extensions.LicenseManager;

namespace TagCommands
{
    /// <summary>
    /// Main settings window for tagging.
    /// </summary>
    public class MainWindow : Window, System.Windows.Markup.IComponentConnector
    {
        private MainViewModel ViewModel;

        internal Grid mainGrid;
        internal TabControl mainTabControl;
        internal TabItem pagesTab;
        internal StackPanel toolbarPanel;
        internal Button flashButton;
        internal Fentetor.WPF.Controls.AutoScrollListView autoScrollList;
        internal TabControl innerTabControl;
        internal TabItem listTab;
        internal ListView listView;
        internal Slider listSlider;
        internal TextBox listTextBox;
        internal TextBlock listLabel;
        internal TabItem secondListTab;
        internal ListView secondListView;
        internal Slider secondSlider;
        internal TextBox secondTextBox;
        internal TabItem thirdTab;
        internal CheckBox enabledCheckBox;
        internal Slider thirdSlider;
        internal TabItem fourthTab;
        internal Fentetor.Lib.Controls.NumericUpDown numericInput;
        internal GroupBox optionsGroup;
        internal Button addTagsButton;
        internal Button spareButton;
        internal DataGrid tagGrid;
        internal Image logoImage;
        internal System.Windows.Controls.Primitives.UniformGrid buttonGrid;
        internal Button loadButton;
        internal Button saveButton;
        internal Button extraButton;

        private bool _contentLoaded;

        public bool IsConfirmed = false;

        private static Guid _placementId = Guid.NewGuid();

        /// <summary>
        /// Instantiate WPF control object.
        /// </summary>
        public MainWindow ()
        {
            this.InitializeComponent();
            BindViewModel();
        }

        /// <summary> Set data contexts and hook view-model callbacks. </summary>
        private void BindViewModel ()
        {
            ViewModel = ModelRegistry.Instance.Primary.Lookup;
            this.DataContext = ViewModel;

            this.pagesTab.DataContext     = ViewModel.CategorySettings;
            this.optionsGroup.DataContext = ViewModel.ProcessingOptions;

            // Hook callback to close dialog.
            ViewModel.CloseAction       = FinishDialog;
            ViewModel.HostWarningAction = ShowHostWarning;
        }

        /// <summary> Respond to view-model request to close via dialog results. </summary>
        private void FinishDialog ( )
        => this.DialogResult = true;

        /// <summary> Show a notice listing hosts, unless the user suppressed it. </summary>
        private void ShowHostWarning ( List<string> names )
        {
            string key = Fentetor.App.HostTagNoticeKey;
            if ( WindowRegistry.IsSuppressed( Fentetor.App.cFe, key ) ) return;

            string targetType = Fentetor.Data.TagTargetType.TagIndividualHosts.ToString();
            string message = StringTable.LazyString94() + targetType + StringTable.LazyString95();
            message += string.Join( StringTable.LazyString96(), names );
            message += StringTable.LazyString97();
            message += StringTable.LazyString98();

            var notice = new Notices.NoticeDialog(
                Fentetor.App.cFe, StringTable.LazyString99(), key, message, true );
            notice.Owner = this;
            notice.ShowDialog();
        }

        /// <summary> Save the current settings to a file chosen by the user. </summary>
        private void ClickSave ( object sender, RoutedEventArgs e )
        {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.FileName = StringTable.LazyString100();
            dialog.Filter   = StringTable.LazyString101();

            if ( dialog.ShowDialog().GetValueOrDefault() ) {
                ModelRegistry.Instance.Primary.SaveToFile( dialog.FileName );
            }
        }

        /// <summary> Load settings from a file chosen by the user. </summary>
        private void ClickLoad ( object sender, RoutedEventArgs e )
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.FileName = StringTable.LazyString100();
            dialog.Filter   = StringTable.LazyString101();

            if ( dialog.ShowDialog().GetValueOrDefault() ) {
                SettingsFile settings = SettingsFile.LoadFromFile( dialog.FileName );
                if ( settings == null ) {
                    string message = StringTable.LazyString102();
                    MessageBox.Show( this, message, StringTable.LazyString103(),
                                     MessageBoxButton.OK, MessageBoxImage.Hand );
                }
                else {
                    ModelRegistry.Instance.Primary = settings;
                    BindViewModel();
                    ModelRegistry.Instance.Lookup[
                        TagExtensions3.GetDocumentName( Fentetor.App.cFe.Document )]
                        = ModelRegistry.Instance.Primary;
                }
            }
        }

        /// <summary> Open the category selection dialog. </summary>
        private void ClickAddTags ( object sender, RoutedEventArgs e )
        {
            List<CategoryEntry> categories = ViewModel.ProcessingOptions.Categories;

            foreach ( CategoryEntry item in categories ) {
                item.IsSelected = false;
            }

            var dialog = new Fentetor.Dialogs.TagSelectionDialog( categories );
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        private void ClickReset ( object sender, RoutedEventArgs e )
        {
            this.innerTabControl.SelectedIndex = 0;
            DoHighlightBackground(listView, Colors.Yellow, Colors.Transparent, 3, 3);
        }

        /// <summary> Animate element by duration and repeats. </summary>
        private void DoHighlightBackground (
                ItemsControl element, Color highlight, Color startColor, double totalSeconds, int repsPerSecond )
        {
            var storyboard = new Storyboard();
            var animation = new ColorAnimation
            {
                From           = startColor,
                To             = highlight,
                Duration       = new Duration( TimeSpan.FromSeconds( totalSeconds / (2 * repsPerSecond) ) ),
                AutoReverse    = true,
                RepeatBehavior = new RepeatBehavior( repsPerSecond )
            };

            Storyboard.SetTarget( animation, element );
            Storyboard.SetTargetProperty( animation, new PropertyPath( StringTable.LazyString106() ) );
            storyboard.Children.Add( animation );

            storyboard.Begin();
        }

        /// <summary>
        /// Clear the open-window reference and return focus to the host window.
        /// </summary>
        private void ClosedHandler ( object sender, System.EventArgs e )
        {
            Fentetor.App.MainWindowInstance = null;
            NativeWindows.FocusHelper.ActivateOwner( Fentetor.App.cFe.afe );
        }

        /// <summary>
        /// Accept digits and a single time delimiter only.
        /// </summary>
        private void CheckTextInput ( object sender, TextCompositionEventArgs e )
        {
            var textBox  = sender as System.Windows.Controls.TextBox;
            bool inIntFail  = !Int32.TryParse( e.Text, out var _ );
            bool inTimeFail = e.Text == StringTable.LazyString104()
                              && !textBox.Text.Contains( StringTable.LazyString104() );

            if ( inIntFail && !inTimeFail ) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Open the help link.
        /// </summary>
        private void MouseClickMoreSettings ( object sender, MouseButtonEventArgs e )
        => LinkLauncher.OpenUrl( StringTable.LazyString105() );

        /// <summary>
        /// Respond to user selection in grid, keep selection state in sync.
        /// </summary>
        private void SelectionChangedHandler ( object sender, SelectionChangedEventArgs e )
        {
            if ( e == null ) return;

            var addedItems     = e.AddedItems?.Cast<PageEntry>()
                                 .ToList();
            var removedItems   = e.RemovedItems?.Cast<PageEntry>()
                                 .ToList();

            TagExtensions5.SyncSelectionState(
                ViewModel.ProcessingOptions.Categories, addedItems, removedItems );

            e.Handled = true;
        }

        private void ClosingHandler ( object sender, CancelEventArgs e )
        {
            Fentetor.App.cFe.WindowPlacement.SavePlacement( this, _placementId );
        }

        private void SourceInitializedHandler ( object sender, System.EventArgs e )
        {
            Fentetor.App.cFe.WindowPlacement.RestorePlacement( this, _placementId );
        }

        #region Auto-generated code

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.12.0")]
        public void InitializeComponent()
        {
            if ( this._contentLoaded ) {
                return;
            }
            this._contentLoaded = true;
            var resourceLocater = new System.Uri(StringTable.LazyString107(), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.12.0")]
        internal System.Delegate CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        /// <summary>
        /// Connect named elements and event handlers.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.12.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((MainWindow)target).Closed += this.ClosedHandler;
                ((MainWindow)target).Closing += this.ClosingHandler;
                ((MainWindow)target).SourceInitialized += this.SourceInitializedHandler;
                break;
            case 2:
                this.mainGrid = ((System.Windows.Controls.Grid)(target));
                break;
            case 3:
                this.mainTabControl = ((System.Windows.Controls.TabControl)(target));
                break;
            case 4:
                this.pagesTab = ((System.Windows.Controls.TabItem)(target));
                break;
            case 5:
                this.toolbarPanel = ((System.Windows.Controls.StackPanel)(target));
                break;
            case 6:
                this.flashButton = ((System.Windows.Controls.Button)(target));
                this.flashButton.Click += this.ClickReset;
                break;
            case 7:
                this.autoScrollList = ((Fentetor.WPF.Controls.AutoScrollListView)(target));
                break;
            case 8:
                this.innerTabControl = ((System.Windows.Controls.TabControl)(target));
                break;
            case 9:
                this.listTab = ((System.Windows.Controls.TabItem)(target));
                break;
            case 10:
                this.listView = ((System.Windows.Controls.ListView)(target));
                break;
            case 11:
                this.listSlider = ((System.Windows.Controls.Slider)(target));
                break;
            case 12:
                this.listTextBox = ((System.Windows.Controls.TextBox)(target));
                this.listTextBox.PreviewTextInput += this.CheckTextInput;
                break;
            case 13:
                this.listLabel = ((System.Windows.Controls.TextBlock)(target));
                break;
            case 14:
                this.secondListTab = ((System.Windows.Controls.TabItem)(target));
                break;
            case 15:
                this.secondListView = ((System.Windows.Controls.ListView)(target));
                break;
            case 16:
                this.secondSlider = ((System.Windows.Controls.Slider)(target));
                break;
            case 17:
                this.secondTextBox = ((System.Windows.Controls.TextBox)(target));
                this.secondTextBox.PreviewTextInput += this.CheckTextInput;
                break;
            case 18:
                this.thirdTab = ((System.Windows.Controls.TabItem)(target));
                break;
            case 19:
                this.enabledCheckBox = ((System.Windows.Controls.CheckBox)(target));
                break;
            case 20:
                this.thirdSlider = ((System.Windows.Controls.Slider)(target));
                break;
            case 21:
                this.fourthTab = ((System.Windows.Controls.TabItem)(target));
                break;
            case 22:
                this.numericInput = ((Fentetor.Lib.Controls.NumericUpDown)(target));
                break;
            case 23:
                this.optionsGroup = ((System.Windows.Controls.GroupBox)(target));
                break;
            case 24:
                this.addTagsButton = ((System.Windows.Controls.Button)(target));
                this.addTagsButton.Click += this.ClickAddTags;
                break;
            case 25:
                this.spareButton = ((System.Windows.Controls.Button)(target));
                break;
            case 26:
                this.tagGrid = ((System.Windows.Controls.DataGrid)(target));
                this.tagGrid.SelectionChanged += this.SelectionChangedHandler;
                break;
            case 27:
                this.logoImage = ((System.Windows.Controls.Image)(target));
                this.logoImage.MouseLeftButtonDown += this.MouseClickMoreSettings;
                break;
            case 28:
                this.buttonGrid = ((System.Windows.Controls.Primitives.UniformGrid)(target));
                break;
            case 29:
                this.loadButton = ((System.Windows.Controls.Button)(target));
                this.loadButton.Click += this.ClickLoad;
                break;
            case 30:
                this.saveButton = ((System.Windows.Controls.Button)(target));
                this.saveButton.Click += this.ClickSave;
                break;
            case 31:
                this.extraButton = ((System.Windows.Controls.Button)(target));
                break;
            default:
                this._contentLoaded = true;
                break;
            }
        }

        #endregion
    }
}

namespace Fentetor.Dialogs
{
    /// <summary>
    /// Category selection dialog.
    /// </summary>
    public class TagSelectionDialog : Window, System.Windows.Markup.IComponentConnector
    {
        private CategoryFilterViewModel2 tagsViewModel;
        internal TextBox searchTextBox;
        internal Button confirmButton;
        private bool _contentLoaded;

        /// <summary>
        /// Instantiate window, assign view model per the incoming data.
        /// </summary>
        public TagSelectionDialog ( List<CategoryEntry> categories )
        {
            InitializeComponent();
            this.tagsViewModel = new CategoryFilterViewModel2( categories );
            this.DataContext   = this.tagsViewModel;
        }

        /// <summary> Check the selected categories and close. </summary>
        private void TagAllPossibleHeaders ( object sender, RoutedEventArgs e )
        {
            var actives = this.tagsViewModel.Categories
                          .Where( item => item.IsSelected )
                          .ToList();

            foreach ( CategoryEntry item in actives ) {
                item.IsChecked  = true;
                item.IsSelected = false;
            }

            Close();
        }

        private void SelectionChanged ( object sender, SelectionChangedEventArgs e )
        {
            if ( e == null ) return;

            var addedItems   = e.AddedItems?.Cast<PageEntry>()
                               .ToList();
            var removedItems = e.RemovedItems?.Cast<PageEntry>()
                               .ToList();

            TagExtensions5.SyncSelectionState(
                this.tagsViewModel.Categories, addedItems, removedItems );

            e.Handled = true;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "10.0.12.0")]
        public void InitializeComponent() {
            if ( _contentLoaded ) return;
            _contentLoaded = true;
            var resourceLocater = new Uri(StringTable.LazyString108(), UriKind.Relative);
            Application.LoadComponent( (object)this, resourceLocater );
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "10.0.12.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                searchTextBox = (System.Windows.Controls.TextBox)target;
                break;
            case 2:
                ((System.Windows.Controls.DataGrid)target).SelectionChanged += this.SelectionChanged;
                break;
            case 3:
                confirmButton = (System.Windows.Controls.Button)target;
                confirmButton.Click += this.TagAllPossibleHeaders;
                break;
            default:
                _contentLoaded = true;
                break;
            }
        }
    }
}
