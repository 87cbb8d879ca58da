// Stand-in for the host's ribbon API (Autodesk.Revit.UI): tabs, panels and buttons an add-in makes.
// Each is backed by an Autodesk.Windows ribbon object the add-in can find again: a tab made by
// CreateRibbonTab(name) has Id == Name == name, a panel's Source.Title is its name, and a button's
// Id is "Tab%Panel%ButtonName". Images are held as objects so the stand-in loads without WPF.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public enum ContextualHelpType { Url = 0, ChmFile = 1, ContextId = 2, HelpTopicUrl = 3 }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath) { HelpType = helpType; HelpPath = helpPath; }
        public ContextualHelpType HelpType { get; }
        public string HelpPath { get; set; }
    }

    public abstract class RibbonItemData
    {
        private object toolTipImage;

        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public ContextualHelp ContextualHelp { get; private set; }
        public System.Windows.Media.ImageSource ToolTipImage { get => (System.Windows.Media.ImageSource)toolTipImage; set => toolTipImage = value; }
        public void SetContextualHelp(ContextualHelp help) => ContextualHelp = help;
    }

    public abstract class ButtonData : RibbonItemData
    {
        private object image;
        private object largeImage;

        protected ButtonData(string name, string text) : base(name) { Text = text; }
        public System.Windows.Media.ImageSource Image { get => (System.Windows.Media.ImageSource)image; set => image = value; }
        public System.Windows.Media.ImageSource LargeImage { get => (System.Windows.Media.ImageSource)largeImage; set => largeImage = value; }
    }

    /// <summary>A button that runs the external command class <see cref="ClassName"/> of the assembly at <see cref="AssemblyName"/>.</summary>
    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
    }

    public class SplitButtonData : PulldownButtonData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData data, Autodesk.Windows.RibbonItem control)
        {
            Control = control;
            Name = data.Name;
            ItemText = data.Text;
            ToolTip = data.ToolTip;
            LongDescription = data.LongDescription;
            control.HostItem = this;
        }

        /// <summary>The ribbon control behind this item.</summary>
        internal Autodesk.Windows.RibbonItem Control { get; }

        public string Name { get; }
        public string ItemText { get => Control.Text; set => Control.Text = value; }
        public string ToolTip { get => Control.ToolTip as string; set => Control.ToolTip = value; }
        public string LongDescription { get => Control.Description; set => Control.Description = value; }
        public bool Enabled { get => Control.IsEnabled; set => Control.IsEnabled = value; }
        public bool Visible { get => Control.IsVisible; set => Control.IsVisible = value; }
        public ContextualHelp ContextualHelp { get; private set; }
        public void SetContextualHelp(ContextualHelp help) => ContextualHelp = help;
    }

    public class RibbonButton : RibbonItem
    {
        private object toolTipImage;

        internal RibbonButton(ButtonData data, Autodesk.Windows.RibbonItem control) : base(data, control) { }
        public System.Windows.Media.ImageSource Image { get => Control.Image; set => Control.Image = value; }
        public System.Windows.Media.ImageSource LargeImage { get => Control.LargeImage; set => Control.LargeImage = value; }
        public System.Windows.Media.ImageSource ToolTipImage { get => (System.Windows.Media.ImageSource)toolTipImage; set => toolTipImage = value; }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data, Autodesk.Windows.RibbonItem control) : base(data, control)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }

    public class PulldownButton : RibbonButton
    {
        private readonly List<RibbonItem> items = new List<RibbonItem>();
        private readonly string idPrefix;

        internal PulldownButton(PulldownButtonData data, Autodesk.Windows.RibbonList control, string idPrefix) : base(data, control) { this.idPrefix = idPrefix; }

        public PushButton AddPushButton(PushButtonData data)
        {
            var control = new Autodesk.Windows.RibbonButton { Id = idPrefix + data.Name, Name = data.Name, Text = data.Text };
            var button = new PushButton(data, control);
            ((Autodesk.Windows.RibbonList)Control).Items.Add(control);
            items.Add(button);
            return button;
        }

        public void AddSeparator() { }

        public IList<PushButton> GetItems() => items.OfType<PushButton>().ToList();
    }

    public class SplitButton : PulldownButton
    {
        internal SplitButton(SplitButtonData data, Autodesk.Windows.RibbonSplitButton control, string idPrefix) : base(data, control, idPrefix) { }
        public bool IsSynchronizedWithCurrentItem { get; set; } = true;
        public PushButton CurrentButton { get; set; }
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> items = new List<RibbonItem>();
        private readonly string tabName;

        internal RibbonPanel(string tabName, Autodesk.Windows.RibbonPanel control)
        {
            this.tabName = tabName;
            Control = control;
        }

        internal Autodesk.Windows.RibbonPanel Control { get; }

        public string Name => Control.Source.Title;
        public string Title { get => Control.Source.Title; set => Control.Source.Title = value; }
        public bool Enabled { get => Control.IsEnabled; set => Control.IsEnabled = value; }
        public bool Visible { get => Control.IsVisible; set => Control.IsVisible = value; }

        public RibbonItem AddItem(RibbonItemData data)
        {
            if (items.Any(item => item.Name == data.Name)) throw new Autodesk.Revit.Exceptions.ArgumentException("An item with this name is already in the panel.");
            string id = tabName + "%" + Name + "%" + data.Name;
            RibbonItem item;
            switch (data)
            {
                case PushButtonData push:
                    item = new PushButton(push, new Autodesk.Windows.RibbonButton { Id = id, Name = data.Name, Text = data.Text });
                    break;
                case SplitButtonData split:
                    item = new SplitButton(split, new Autodesk.Windows.RibbonSplitButton { Id = id, Name = data.Name, Text = data.Text }, tabName + "%" + Name + "%");
                    break;
                case PulldownButtonData pulldown:
                    item = new PulldownButton(pulldown, new Autodesk.Windows.RibbonSplitButton { Id = id, Name = data.Name, Text = data.Text }, tabName + "%" + Name + "%");
                    break;
                default:
                    throw new Autodesk.Revit.Exceptions.ArgumentException("This kind of ribbon item is not supported.");
            }
            items.Add(item);
            Control.Source.Items.Add(item.Control);
            return item;
        }

        public void AddSeparator() { }

        public IList<RibbonItem> GetItems() => items.ToList();
    }

    public partial class UIControlledApplication
    {
        private readonly Dictionary<string, List<RibbonPanel>> panelsByTab = new Dictionary<string, List<RibbonPanel>>();

        /// <summary>The tab the host gives add-in panels made without a tab name.</summary>
        public const string AddInsTabName = "Add-Ins";

        public void CreateRibbonTab(string tabName)
        {
            if (string.IsNullOrWhiteSpace(tabName)) throw new Autodesk.Revit.Exceptions.ArgumentException("The tab name is empty.");
            if (Autodesk.Windows.ComponentManager.Ribbon.FindTab(tabName) != null) throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " already exists.");
            Autodesk.Windows.ComponentManager.Ribbon.Tabs.Add(new Autodesk.Windows.RibbonTab { Id = tabName, Name = tabName, Title = tabName });
            panelsByTab[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel(AddInsTabName, panelName);

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            Autodesk.Windows.RibbonTab tab = Autodesk.Windows.ComponentManager.Ribbon.FindTab(tabName);
            if (tab == null)
            {
                if (tabName != AddInsTabName) throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " does not exist.");
                CreateRibbonTab(tabName);
                tab = Autodesk.Windows.ComponentManager.Ribbon.FindTab(tabName);
            }
            if (GetRibbonPanels(tabName).Any(p => p.Name == panelName)) throw new Autodesk.Revit.Exceptions.ArgumentException("Panel " + panelName + " already exists in tab " + tabName + ".");
            var control = new Autodesk.Windows.RibbonPanel { Tab = tab };
            control.Source.Id = tabName + "%" + panelName;
            control.Source.Name = panelName;
            control.Source.Title = panelName;
            tab.Panels.Add(control);
            var panel = new RibbonPanel(tabName, control);
            if (!panelsByTab.TryGetValue(tabName, out List<RibbonPanel> panels)) panelsByTab[tabName] = panels = new List<RibbonPanel>();
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() => GetRibbonPanels(AddInsTabName);

        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            if (Autodesk.Windows.ComponentManager.Ribbon.FindTab(tabName) == null) throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " does not exist.");
            return panelsByTab.TryGetValue(tabName, out List<RibbonPanel> panels) ? panels.ToList() : new List<RibbonPanel>();
        }
    }
}
