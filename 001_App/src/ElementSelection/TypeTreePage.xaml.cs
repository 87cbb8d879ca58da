/*
 * Sets up a page with two grouped trees: FilterTree, driven by a CommandBrowser, and
 * SecondaryTree, driven by a RibbonBrowserViewModel that the CommandBrowser also receives. Each
 * tree has its own filter box whose text refreshes that tree's ItemsView, buttons that expand or
 * collapse all its Expanders, and an Escape reset. The remaining buttons open fixed StringTable
 * links through RevitDocumentExtensions.OpenWithShell.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Resources;
using App.Controls;
using RevitHelpers;
using App.Features;
using Geometry5;
using WpfDialog;
namespace ElementSelection
{
    public partial class TypeTreePage : Page
    {
        CommandBrowser browser;
        RibbonBrowserViewModel ribbonBrowser;
        public TypeTreePage()
        {
            InitializeComponent();
            // ribbonBrowser is created first because CommandBrowser takes it as an argument.
            ribbonBrowser = new RibbonBrowserViewModel(SecondaryTree);
            SecondaryGrid.DataContext = ribbonBrowser;
            browser = new CommandBrowser(ribbonBrowser, ViewTabs, FilterTree);
            ViewTabs.DataContext = browser;

            // Group styles apply by grouping level in the order they are added: the first to
            // top-level groups, the second to subgroups and any deeper level. FindResource throws
            // if a key is missing.
            GroupStyle ggGroup = FindResource(StringTable.TreeGroupStyleKey()) as GroupStyle;
            // The subgroup style for FilterTree is built here, holding only a container style
            // selector taken from resources.
            GroupStyle gs2 = new GroupStyle();

            gs2.ContainerStyleSelector = FindResource(StringTable.TreeSubgroupSelectorKey()) as StyleSelector;

            FilterTree.GroupStyle.Add(ggGroup);
            FilterTree.GroupStyle.Add(gs2);

            GroupStyle ggGroup2 = FindResource(StringTable.SecondaryGroupStyleKey()) as GroupStyle;
            GroupStyle gs3 = FindResource(StringTable.SecondarySubgroupStyleKey()) as GroupStyle;

            SecondaryTree.GroupStyle.Add(ggGroup2);
            SecondaryTree.GroupStyle.Add(gs3);
            // DetailPanel's Visibility is bound two-way to the browser property named by
            // StringTable.DetailVisibilityPath(), updating as soon as it changes.
            Binding HmmmBinding = new Binding
            {
                Source = browser,
                Path = new PropertyPath(StringTable.DetailVisibilityPath()),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            BindingOperations.SetBinding(DetailPanel, UIElement.VisibilityProperty, HmmmBinding);
        }
        /// <summary>
        /// Runs once the tree has loaded, so its GroupItem containers exist. Each one found has its
        /// subgroup item states updated with true.
        /// </summary>
        void FilterTree_Loaded(object sender, RoutedEventArgs e)
        {
            TreeView tree = sender as TreeView;

            var groupItems = WpfHelpers.EnumerateVisualChildren<GroupItem>(tree, true);
            foreach (var item in groupItems)
            {
                GroupItemBehavior.UpdateSubgroupItemStates(item, true);
            }
        }
        void ВиджетПоиска_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Refreshing waits for three characters: 'ab' returns early, 'abc' refreshes, and
            // empty or all-blank text also refreshes.
            string value = FilterBox.Text;
            if (value.Length < 3 && !string.IsNullOrWhiteSpace(value))
                return;
            browser.ItemsView.Refresh();
        }
        void ВиджетПоиска_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape resets the box to StringTable.Text010() and refreshes, whatever the length
            // rule says.
            if (e.Key == Key.Escape)
            {
                FilterBox.Text = StringTable.Text010();
                browser.ItemsView.Refresh();
            }
        }
        void ВиджетПоиска_TextChangedSys(object sender, TextChangedEventArgs e)
        {
            // Applies the same three-character rule as the FilterTree box, but to ribbonBrowser's
            // view.
            string value = SecondaryFilterBox.Text;
            if (value.Length < 3 && !string.IsNullOrWhiteSpace(value))
                return;
            ribbonBrowser.ItemsView.Refresh();
        }
        void кнопкаПОискаНОмероТип(object sender, KeyEventArgs key)
        {
            if (key.Key == Key.Escape)
            {
                SecondaryFilterBox.Text = StringTable.Text010();
                ribbonBrowser.ItemsView.Refresh();
            }
        }
        void кнопкаРазвернутыйSys(object sender, RoutedEventArgs e)
        {
            ribbonBrowser.SetAllSelected(false);
        }
        void кнопкаСвернутьSys(object sender, RoutedEventArgs e)
        {
            ribbonBrowser.SetAllSelected(true);
        }
        void ТолькоОднРазвернуть(object sender, RoutedEventArgs e)
        {
            // ToList snapshots the Expanders found now, so any that appear after expanding are not
            // reached in this pass.
            WpfHelpers.EnumerateVisualChildren<Expander>(FilterTree, true)
                .ToList()
                .ForEach(bq => bq.IsExpanded = true);
        }
        void ТолькоОднСвернуть(object sender, RoutedEventArgs e)
        {
            WpfHelpers.EnumerateVisualChildren<Expander>(FilterTree, true)
                .ToList()
                .ForEach(bq => bq.IsExpanded = false);
        }
        void ОткрытьБраузер(object sender, RoutedEventArgs e)
        {
            WpfHelpers.EnumerateVisualChildren<Expander>(SecondaryTree, true)
                .ToList()
                .ForEach(bq => bq.IsExpanded = true);
        }
        void ОтрытьПодробностьБраузер(object sender, RoutedEventArgs e)
        {
            WpfHelpers.EnumerateVisualChildren<Expander>(SecondaryTree, true)
                .ToList()
                .ForEach(bq => bq.IsExpanded = false);
        }
        void кнопкиAssemblyRevit(object sender, RoutedEventArgs e)
        {
            // Each of these handlers only opens one StringTable link with OpenWithShell.
            RevitDocumentExtensions.OpenWithShell(StringTable.AssemblyLink());
        }
        void кнопкиSchDiscp(object sender, RoutedEventArgs e)
        {
            RevitDocumentExtensions.OpenWithShell(StringTable.ScheduleDisciplineLink());
        }
        void кнопкиSpaces(object sender, RoutedEventArgs e)
        {
            RevitDocumentExtensions.OpenWithShell(StringTable.SpacesLink());
        }
        void кнопкиSysFam(object sender, RoutedEventArgs e)
        {
            RevitDocumentExtensions.OpenWithShell(StringTable.SystemFamilyLink());
        }
        void кнопкиCableNet(object sender, RoutedEventArgs e)
        {
            RevitDocumentExtensions.OpenWithShell(StringTable.CableNetworkLink());
        }
        void кнопкиElecN(object sender, RoutedEventArgs e)
        {
            RevitDocumentExtensions.OpenWithShell(StringTable.ElectricalNetworkLink());
        }
        void кнопкиPLMap(object sender, RoutedEventArgs e)
        {
            RevitDocumentExtensions.OpenWithShell(StringTable.PlanMapLink());
        }
        void кнопкиPipeSys(object sender, RoutedEventArgs e)
        {
            RevitDocumentExtensions.OpenWithShell(StringTable.PipeSystemLink());
        }
        void кнопкаРащ(object sender, RoutedEventArgs e)
        {
            RevitDocumentExtensions.OpenWithShell(StringTable.CalculationLink());
        }
    }
}
