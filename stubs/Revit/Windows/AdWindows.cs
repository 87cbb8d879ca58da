// Stand-in for the host's ribbon control library (Autodesk.Windows): the ribbon with its tabs,
// panels and items, kept as plain objects the add-in can find again by id. Images and brushes are
// held as objects so the stand-in loads without the WPF assemblies.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; private set; } = new RibbonControl();

        /// <summary>Host side: a new host session starts with an empty ribbon.</summary>
        public static void ResetRibbon() => Ribbon = new RibbonControl();
    }

    public class RibbonControl
    {
        public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();

        public RibbonTab ActiveTab { get; set; }

        public RibbonTab FindTab(string id) => Tabs.FirstOrDefault(tab => tab.Id == id);

        public void ShowContextualTab(RibbonTab tab, bool activate, bool keepActive)
        {
            tab.IsContextualTab = true;
            tab.IsVisible = true;
            if (activate) ActiveTab = tab;
        }

        public event EventHandler Unloaded;

        /// <summary>Host side: the ribbon closes with the host.</summary>
        public void RaiseUnloaded() => Unloaded?.Invoke(this, EventArgs.Empty);
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public ObservableCollection<RibbonPanel> Panels { get; } = new ObservableCollection<RibbonPanel>();
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public bool IsContextualTab { get; set; }
        public bool IsActive { get; set; }
    }

    public class RibbonPanel
    {
        private object customPanelBackground;
        private object customPanelTitleBarBackground;

        public RibbonPanelSource Source { get; set; } = new RibbonPanelSource();
        public RibbonTab Tab { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public bool IsContextualTabThemeIgnored { get; set; }
        public System.Windows.Media.Brush CustomPanelBackground { get => (System.Windows.Media.Brush)customPanelBackground; set => customPanelBackground = value; }
        public System.Windows.Media.Brush CustomPanelTitleBarBackground { get => (System.Windows.Media.Brush)customPanelTitleBarBackground; set => customPanelTitleBarBackground = value; }
    }

    public class RibbonPanelSource
    {
        public RibbonPanelSource() { MainPanelItemsView = new RibbonItemsView(Items); }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();

        /// <summary>The items the panel shows: those the view's filter lets through.</summary>
        public RibbonItemsView MainPanelItemsView { get; }
    }

    /// <summary>A filtered view of a panel's items.</summary>
    public class RibbonItemsView : IEnumerable<object>
    {
        private readonly IList<RibbonItem> source;
        private List<object> shown = new List<object>();
        private Predicate<object> filter;

        public RibbonItemsView(IList<RibbonItem> source)
        {
            this.source = source;
            if (source is ObservableCollection<RibbonItem> observable) observable.CollectionChanged += (s, e) => Refresh();
            Refresh();
        }

        public Predicate<object> Filter
        {
            get => filter;
            set { filter = value; Refresh(); }
        }

        public void Refresh() => shown = source.Cast<object>().Where(item => filter == null || filter(item)).ToList();

        public IEnumerator<object> GetEnumerator() => shown.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum RibbonItemSize { Standard = 0, Large = 1 }

    /// <summary>A ribbon control; changes of its state are announced through PropertyChanged.</summary>
    public class RibbonItem : System.ComponentModel.INotifyPropertyChanged
    {
        private object image;
        private object largeImage;
        private bool isVisible = true;
        private bool isEnabled = true;
        private string text;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));

        public string Id { get; set; }
        public string UID { get; set; }
        public string Name { get; set; }
        public string Text { get => text; set { text = value; OnPropertyChanged(nameof(Text)); } }
        public string Description { get; set; }
        public object ToolTip { get; set; }
        public object Tag { get; set; }
        public bool IsVisible { get => isVisible; set { isVisible = value; OnPropertyChanged(nameof(IsVisible)); } }
        public bool IsEnabled { get => isEnabled; set { isEnabled = value; OnPropertyChanged(nameof(IsEnabled)); } }
        public bool ShowText { get; set; } = true;
        public bool ShowImage { get; set; } = true;
        public double Width { get; set; } = double.NaN;
        public RibbonItemSize Size { get; set; }
        public System.Windows.Media.ImageSource Image { get => (System.Windows.Media.ImageSource)image; set => image = value; }
        public System.Windows.Media.ImageSource LargeImage { get => (System.Windows.Media.ImageSource)largeImage; set => largeImage = value; }

        /// <summary>The add-in-side item behind this control, when the host made it (a push button of the UI API).</summary>
        public object HostItem { get; set; }
    }

    public class RibbonLabel : RibbonItem { }

    public class RibbonRowBreak : RibbonItem { }

    public class RibbonButton : RibbonItem
    {
        public ICommand CommandHandler { get; set; }
        public object CommandParameter { get; set; }
    }

    public class RibbonList : RibbonItem
    {
        private object current;
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
        public object Current { get => current; set { current = value; OnPropertyChanged(nameof(Current)); } }
    }

    public class RibbonCombo : RibbonList { }

    public enum RibbonSplitButtonListStyle { Icon = 0, List = 1, Descriptive = 2 }

    public class RibbonSplitButton : RibbonList
    {
        public RibbonSplitButtonListStyle ListStyle { get; set; }
    }

    public class RibbonRowPanel : RibbonItem
    {
        public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();
    }
}
