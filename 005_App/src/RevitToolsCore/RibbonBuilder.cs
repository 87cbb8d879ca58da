/*
 * Builds Revit ribbon push buttons and combo boxes from command methods and keeps a
 * MethodEntryList in step with the items it shows, so the layout can be written to a file and read
 * back. The constructor takes the shared list, registers it and rebuilds the entries it already
 * held. CreateRibbonItem checks the tab and panel names and makes sure both exist. It then hands
 * off to CreateComboBox for methods with TargetTypeAttribute and to CreatePushButton for the rest.
 * New items go into MR and the list and are watched for property changes, while LoadEntries
 * reports every entry it could not restore in one dialog.
 */
namespace RevitToolsCore;

using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;
using Autodesk.Windows;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using App.Options;
using App.Queries;
using App.Ribbon.Browser;
using App.Strings;
using AssemblyHooks;
using ScriptDescriptors;

public partial class RibbonBuilder {
    #region Prop

    /// <summary>
    /// Shared add-in object. Its cTj is handed to the ribbon helpers and raises the Idling event
    /// used for shortcuts, and cTN is the folder that icon and tooltip image names are combined
    /// with.
    /// </summary>
    private AddIn addIn;

    /// <summary>
    /// Entries for the items this builder shows. CreateRibbonItem and OnItemPropertyChanged change
    /// it, SaveToFile writes it and ReloadEntries rebuilds the ribbon from it.
    /// </summary>
    private MethodEntryList methodEntries;

    private const String DefaultIconFileName = "DefaultIcon.png";

    private DateTime lastRefreshTime;

    /// <summary>
    /// Globally unique identifier for this instance.
    /// </summary>
    public Guid InstanceId { get; }

    #endregion

    #region Constructors

    /// <summary>
    /// MR and Ms are set up before ReloadEntries because recreating items adds them to MR. The
    /// shared MethodEntryList is fetched and registered first, since the reload reads and refills
    /// it.
    /// </summary>
    internal RibbonBuilder() {
        InstanceId = Guid.NewGuid();
        MR = [];
        Ms = [];
        addIn = AddIn.cTJ;
        lastRefreshTime = DateTime.UtcNow;
        methodEntries = RibbonHelper.GetOrCreateCommandInstance(typeof(MethodEntryList)) as MethodEntryList;
        addIn.cTk?.RegisterProvider(methodEntries);
        ReloadEntries();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Lazily yields the visible items in MR. Hidden items stay in MR but are skipped, so every
    /// lookup built on this only sees what is currently shown.
    /// </summary>
    public IEnumerable<RibbonItem> GetRibbonItems() {
        foreach (RibbonItem i in MR) {
            if (i.IsVisible) { yield return i; }
        }
    }

    /// <summary>
    /// Returns the first visible item whose command method equals the given method, or null when
    /// none does.
    /// </summary>
    public RibbonItem FindRibbonItem(MethodInfo method) {
        return GetRibbonItems().FirstOrDefault(i => RibbonLookup.GetCommandMethod(i) == method);
    }

    /// <summary>
    /// Uses the method the delegate points to, so a method group can be passed instead of a
    /// MethodInfo.
    /// </summary>
    public RibbonItem FindRibbonItem(Func<object> method) {
        return FindRibbonItem(method.Method);
    }

    /// <summary>
    /// Items that CreateRibbonItem rejects or cannot build come back as null and are left out, so
    /// the result may be shorter than the input.
    /// </summary>
    public List<RibbonItem> CreateRibbonItems(IEnumerable<MethodInfo> methods,
        String tabName,
        String panelName) {
        List<RibbonItem> i = [];

        foreach (MethodInfo j in methods) {
            RibbonItem? k = CreateRibbonItem(j, tabName, panelName);
            if (k != null) { i.Add(item: k); }
        }

        return i;
    }

    public RibbonItem? CreateRibbonItem(MethodInfo method,
        String tabName,
        String panelName) {
        // A blank tab or panel name, or one holding StringTable.Text204(), shows a message and
        // yields null. That string is the separator placed between tab, panel and command name in
        // a combo's Id.
        if (method == null) { return null; }

        if (String.IsNullOrWhiteSpace(tabName)) {
            Autodesk.Revit.UI.TaskDialog.Show(StringTable.Xe(), StringTable.XF());

            return null;
        }

        if (tabName.Contains(StringTable.Text204())) {
            Autodesk.Revit.UI.TaskDialog.Show(StringTable.Xe(),
                StringTable.Xf() + tabName + StringTable.XG());

            return null;
        }

        if (String.IsNullOrWhiteSpace(panelName)) {
            Autodesk.Revit.UI.TaskDialog.Show(StringTable.Xe(), StringTable.Xg());

            return null;
        }

        if (panelName.Contains(StringTable.Text204())) {
            Autodesk.Revit.UI.TaskDialog.Show(StringTable.XH(),
                StringTable.Xh() + panelName + StringTable.XG());

            return null;
        }

        // The tab is ensured before the panel because the panel is looked up inside it.
        RibbonHelper.GetOrCreateRibbonTab(addIn.cTj, tabName);

        Autodesk.Revit.UI.RibbonPanel? rp = RibbonHelper.GetOrCreateRibbonPanel(addIn.cTj, tabName, panelName);
        RibbonItem ri;
        Boolean isFound;
        if (method.GetCustomAttribute<TargetTypeAttribute>() != null) {
            ri = CreateComboBox(method, tabName, panelName, out isFound);
        }
        else {
            ri = CreatePushButton(method, tabName, panelName, rp, out isFound);
        }

        // Either builder returns null when the item it created cannot be found again in the UI
        // ribbon.
        if (ri == null) { return null; }

        // An item that already existed was only shown again, so it is not added to MR a second
        // time, not given another entry and not subscribed twice.
        if (!isFound) {
            MR.Add(item: ri);
            methodEntries.Methods.Add(item: RibbonLookup.ToMethodEntry(ri, false));
            ri.PropertyChanged += OnItemPropertyChanged;
        }

        return ri;
    }

    public Boolean AreAllItemsPresent(IEnumerable<MethodInfo> methods) {
        // The &= keeps calling HasRibbonItem for every method instead of stopping at the first
        // false. An empty sequence gives true.
        Boolean g = true;
        foreach (MethodInfo h in methods) { g &= HasRibbonItem(h); }

        return g;
    }

    public Boolean HasRibbonItem(MethodInfo method) {
        return WindowHelper.RemoveItem(GetRibbonItems().FirstOrDefault(i => RibbonLookup.GetCommandMethod(i) == method));
    }

    #endregion

    #region SP

    /// <summary>
    /// Loads the button layout saved in the given configuration file and rebuilds the ribbon from it.
    /// </summary>
    public void RefreshFromFile(String path, Boolean isCleanRibbonNeeded) {
        this.lastRefreshTime = DateTime.UtcNow; // Guarda lo ultimo mostrado

        // Logging is captured only around the read and closed again before the ribbon is rebuilt.
        Logger.BeginCapture(true, true, true);

        // obtener el la coleccion de la config de entity
        object? o = xd37a30eb5a5d0b57.DataSerializer.ReadObjects(path, true)?.FirstOrDefault();

        Logger.EndCapture();

        // Only the first deserialized object is used. If the file yields nothing, or something
        // other than a MethodEntryList, the ribbon is left as it is.
        if (o is MethodEntryList entries) { Refresh(entries, isCleanRibbonNeeded); }
    }

    /// <summary>
    /// Saves the current button layout to the given configuration file.
    /// </summary>
    public void SaveToFile(String path) {
        // The list is written as the only object in the file, which is the first object
        // RefreshFromFile reads back.
        xd37a30eb5a5d0b57.DataSerializer.WriteObjects([methodEntries], path, true, true);
    }

    private void Refresh(MethodEntryList entries, Boolean isCleanRibbonNeeded) {
        if (isCleanRibbonNeeded) {
            // buscamos todos los botones creados por este en la cinta y los eliminamos.
            foreach (RibbonItem ri in GetRibbonItems()) { WindowHelper.RemoveItem(ri); }
        }

        // Removal goes through WindowHelper only and leaves MR untouched. The entries are then
        // rebuilt on top of what remains.
        LoadEntries(entries.Methods);
    }

    private void LoadEntries(IEnumerable<MethodEntry> entries) {
        // Collects one row for each entry that could not be restored, so the rows are shown
        // together at the end instead of as one message per failure.
        List<TitledItem> dm = [];

        foreach (MethodEntry mib in entries) {
            try {
                // An entry without a target method is reported. A null entry fails while its label
                // is built and ends up in the catch below.
                if (mib?.TargetMethod == null) {
                    dm.Add(item: new TitledItem {
                        Label = StringTable.XI() + mib.MethodName + StringTable.Xi() + mib.DisplayName + StringTable.Xi() +
                                mib.xdcd1d5223f73b3a9.Replace(StringTable.Text64(), StringTable.Text0()) + StringTable.CachedString641()
                    });
                }
                else {
                    // The stored method must still be one of those returned by
                    // RibbonLookup.GetCommandMethods. Otherwise the entry is reported and nothing
                    // is created.
                    MethodInfo? m = RibbonLookup.GetCommandMethods()
                        .FirstOrDefault(f => f == mib.TargetMethod);
                    if (m == null) {
                        dm.Add(item: new TitledItem {
                            Label = StringTable.XJ() + mib.MethodName + StringTable.Xi() + mib.DisplayName + StringTable.Xi() +
                                    mib.xdcd1d5223f73b3a9.Replace(StringTable.Text64(), StringTable.Text0()) + StringTable.CachedString641()
                        });
                    }
                    else {
                        // MethodName is passed as the tab name and DisplayName as the panel name.
                        // A null result makes ri.Text throw, and the catch records the message. A
                        // stored xdcd1d5223f73b3a9 that differs from the item's Text puts both
                        // values into one row.
                        RibbonItem ri = CreateRibbonItem(m, mib.MethodName, mib.DisplayName);
                        if (mib.xdcd1d5223f73b3a9 != ri.Text) {
                            dm.Add(item: new TitledItem {
                                Label = StringTable.XJ() + mib.MethodName + StringTable.Xi() + mib.DisplayName + StringTable.Xi() +
                                        mib.xdcd1d5223f73b3a9.Replace(StringTable.Text64(), StringTable.Text0()) + StringTable.Xj() +
                                        ri.Text.Replace(StringTable.Text64(), StringTable.Text0()) + StringTable.Text168()
                            });
                        }
                    }
                }
            }
            catch (Exception exception) {
                dm.Add(item: new TitledItem {
                    Label = StringTable.XK() + exception.Message
                });
            }
        }

        // With no rows nothing is shown. Otherwise the dialog is modal and owned by the Revit
        // window, so loading waits until the user closes it.
        if (dm.Count != 0) {
            ElementSelectionWindow2 cw = new(new ItemGroup<TitledItem> {
                Entries = dm, GroupName = StringTable.Xk()
            }, null, null, false, System.Windows.Controls.VirtualizationMode.Recycling, null, false);
            WindowHelper.SetRevitOwner(cw);
            cw.ShowDialog();
        }
    }

    #endregion

    #region Private

    private void ReloadEntries() {
        // A copy is taken and the list emptied before loading, because each item CreateRibbonItem
        // newly builds adds its own entry to methodEntries.Methods. This way the copy being
        // enumerated is not changed while the list is refilled.
        List<MethodEntry> l = methodEntries.Methods.ToList();
        methodEntries.Methods = [];
        LoadEntries(l);
    }

    /// <summary>
    /// If an item with the command's full name already sits in the tab and panel, it is enabled and
    /// shown again, along with the split button its ValueAttribute names, and isFound is set.
    /// Otherwise a Revit API push button is added, either directly or inside that split button. Its
    /// Autodesk.Windows counterpart is then looked up to attach the handler, texts, icons and
    /// shortcut.
    /// </summary>
    private RibbonItem CreatePushButton(MethodInfo method, String tabName, String panelName, Autodesk.Revit.UI.RibbonPanel panel, out Boolean isFound) {
        isFound = false;

        String cmdName = ElementFiltering.UnitHelper.GetMethodFullName(method);

        RibbonButton? rb = RibbonLookup.FindRibbonItem(tabName, panelName, cmdName) as RibbonButton;

        Autodesk.Revit.UI.PushButton pb;
        if (rb != null) {
            rb.IsEnabled = true;
            rb.IsVisible = true;

            String? s = method.GetCustomAttribute<ValueAttribute>()?.Value;

            if (!String.IsNullOrWhiteSpace(s)) {
                if (RibbonLookup.FindRibbonItem(tabName, panelName, s) is RibbonSplitButton rsb) {
                    rsb.IsEnabled = true;
                    rsb.IsVisible = true;
                }
            }

            isFound = true;
            return rb;
        }

        // si no fue encontradolo agregamos
        ValueAttribute? cgn = method.GetCustomAttribute<ValueAttribute>();
        if (cgn != null) {
            // buscamos el split
            String splitName = cgn.Value;
            // The split button is searched by name in the panel and created only when missing, so
            // methods with the same ValueAttribute share one split button.
            Autodesk.Revit.UI.SplitButton? sb = panel.GetItems()
                .FirstOrDefault(f => f is Autodesk.Revit.UI.SplitButton && f.Name == splitName) as Autodesk.Revit.UI.SplitButton;
            if (sb == null) {
                Autodesk.Revit.UI.SplitButtonData sbd = new(splitName, splitName);
                sb = panel.AddItem(sbd) as Autodesk.Revit.UI.SplitButton;
            }

            sb.Enabled = true;
            sb.Visible = true;

            // If the UI counterpart of the split button is not found, null is returned and no push
            // button is added.
            if (RibbonLookup.FindRibbonItem(tabName, panelName, splitName) is not RibbonSplitButton rsb) { return null; }

            rsb.ListStyle = RibbonSplitButtonListStyle.Icon;

            // PushButtonData takes the command name, the caption, the executing assembly's path
            // and the class name Revit loads from it, here built from RibbonCommand's type name.
            pb = sb.AddPushButton(new Autodesk.Revit.UI.PushButtonData(cmdName,
                ElementFiltering.UnitHelper.GetMethodCaption(method, true),
                Assembly.GetExecutingAssembly().Location,
                EnumHelper.GetTypeDisplayName(typeof(RibbonCommand), true, false, StringTable.Text244(), StringTable.Text240(),
                    StringTable.Text245())));
        }
        else {
            pb = panel.AddItem(new Autodesk.Revit.UI.PushButtonData(cmdName,
                ElementFiltering.UnitHelper.GetMethodCaption(method, true),
                Assembly.GetExecutingAssembly().Location,
                EnumHelper.GetTypeDisplayName(typeof(RibbonCommand), true, false, StringTable.Text244(), StringTable.Text240(),
                    StringTable.Text245()))) as Autodesk.Revit.UI.PushButton;
        }

        // The Revit API button has to be found again as an Autodesk.Windows RibbonButton, because
        // the command handler and parameter are set on that object.
        rb = RibbonLookup.FindRibbonItem(tabName, panelName, cmdName) as RibbonButton;

        if (rb == null) { return null; }

        // CommandData takes its cTq from the add-in's own button for the same method and carries
        // this builder's InstanceId.
        RibbonButton clt = AddIn.cTJ.EnsureRibbonButton(method, true);
        rb.CommandHandler = new CommandHandler();
        rb.CommandParameter = new CommandData(method,
            ElementFiltering.UnitHelper.GetMethodCaption(method, 0),
            ((CommandData)clt.CommandParameter).cTq,
            InstanceId);

        String t = ElementFiltering.UnitHelper.GetMethodHint(method);
        String ld = MethodLookup.DescriptionHelper.GetMemberDocumentation(method, true);
        // The hint is the tooltip when present. Otherwise the documentation becomes the tooltip
        // and the long description falls back. For example, with no hint and documentation
        // "Rotates walls", ToolTip is "Rotates walls" and LongDescription is StringTable.Xl(),
        // then StringTable.XM(), then the command name.
        if (String.IsNullOrWhiteSpace(t)) {
            t = ld;
            ld = null;
        }

        if (String.IsNullOrWhiteSpace(t)) { t = StringTable.XL(); }

        if (String.IsNullOrWhiteSpace(ld)) { ld = StringTable.Xl(); }

        pb.ToolTip = t;
        pb.LongDescription = ld + StringTable.XM() + cmdName;

        String? s1 = ElementFiltering.UnitHelper.GetMethodIcon(method);
        if (String.IsNullOrWhiteSpace(s1)) { s1 = StringTable.Xm(); }

        String p = Path.Combine(addIn.cTN, s1);

        // A missing icon file falls back to the StringTable.Xm() image in the same folder. The
        // full image becomes the large image and a 16 by 16 copy the small one.
        Uri uri = File.Exists(p)
            ? new Uri(p)
            : new Uri(Path.Combine(addIn.cTN, StringTable.Xm()));

        BitmapImage bmi = new(uri);

        pb.LargeImage = bmi;
        pb.Image = ElementFiltering.ImageHelper.ResizeImage(bmi, 16, 16);

        // creamos la imagen para los tooltips
        String? t2 = ElementFiltering.UnitHelper.GetToolTipImage(method);
        // A tooltip image is set only when one is named and its file exists.
        if (!String.IsNullOrWhiteSpace(t2)) {
            String p2 = Path.Combine(addIn.cTN, t2);
            if (File.Exists(p2)) {
                uri = new Uri(p2);
                bmi = new BitmapImage(uri);
                pb.ToolTipImage = bmi;
            }
        }

        RegisterShortcut(rb, tabName, panelName);
        return rb;
    }

    /// <summary>
    /// An existing combo is shown again together with its parent item, and isFound is set.
    /// Otherwise a row panel holding a label, a row break and the combo is appended straight to the
    /// UI panel's source. Only methods with TargetTypeAttribute reach here, so the attribute read
    /// below is present.
    /// </summary>
    private RibbonItem CreateComboBox(MethodInfo method, String tabName, String panelName, out Boolean isFound) {
        isFound = false;

        String cmdName = ElementFiltering.UnitHelper.GetMethodFullName(method);

        RibbonCombo rc = RibbonLookup.FindRibbonItem(tabName, panelName, cmdName) as RibbonCombo;

        if (rc != null) {
            RibbonItem rv = RibbonLookup.FindParentItem(rc);
            rc.IsVisible = true;
            rc.IsEnabled = true;

            rv.IsVisible = true;
            rv.IsEnabled = true;

            isFound = true;
            return rc;
        }

        String panelTitle = ElementFiltering.UnitHelper.GetMethodCaption(method, 0);

        Autodesk.Windows.RibbonPanel panel = RibbonLookup.FindRibbonPanel(tabName, panelName);

        // Null when the panel is not found in the UI ribbon, which CreateRibbonItem passes on as
        // null.
        if (panel == null) { return null; }

        RibbonRowPanel sp = new();
        RibbonLabel l = new() { Text = StringTable.Text0() + panelTitle + StringTable.Text70(), Name = panelTitle };
        sp.Items.Add(l);
        sp.Items.Add(new RibbonRowBreak());

        // Tag keeps the method so RefreshComboItems can invoke it to fill the list. The Id joins
        // tab, panel and command name with the separator CreateRibbonItem forbids in those names.
        rc = new RibbonCombo {
            Name = cmdName,
            Text = panelTitle,
            Id = tabName + StringTable.Text204() + panelName + StringTable.Text204() + cmdName, Tag = method
        };

        sp.Items.Add(rc);

        panel.Source.Items.Add(sp);

        // The combo is filled once right away, and the subscriptions below refill it later.
        RefreshComboItems(rc);

        TargetTypeAttribute cgr = method.GetCustomAttribute<TargetTypeAttribute>();
        if (cgr.TargetType != null) {
            AddIn.cTJ.xc55105f4ac110010((_, _) => RefreshComboItems(rc));
        }

        // Optional targets also refill on document change, open, close and create, and each local
        // handler refreshes this same combo.
        if (cgr.IsOptional) {
            void H(object? sender, DocumentChangedEventArgs f) {
                RefreshComboItems(rc);
            }

            void H1(object? sender, DocumentOpenedEventArgs f) {
                RefreshComboItems(rc);
            }

            void H3(object? sender, DocumentClosedEventArgs f) {
                RefreshComboItems(rc);
            }

            void H2(object? sender, DocumentCreatedEventArgs f) {
                RefreshComboItems(rc);
            }

            // y lo suscribimos
            AddIn.cTJ.cTK.Application.DocumentChanged += H;
            AddIn.cTJ.cTK.Application.DocumentOpened += H1;
            AddIn.cTJ.cTK.Application.DocumentClosed += H3;
            AddIn.cTJ.cTK.Application.DocumentCreated += H2;
        }

        rc.PropertyChanged += OnComboPropertyChanged;

        rc.ToolTip = MethodLookup.DescriptionHelper.GetMemberDocumentation(method, true);

        return rc;
    }

    /// <summary>
    /// Vuelve a cargar los elementos del combo desde el método asociado y selecciona el que tenga el mismo nombre que el seleccionado antes.
    /// </summary>
    private void RefreshComboItems(RibbonCombo rc1) {
        // A hidden combo is not refilled and keeps its current items.
        if (!rc1.IsVisible) { return; }

        RibbonItem current = rc1.Current as RibbonItem;

        rc1.Items.Clear();

        // The Tag method is invoked as a static method with no arguments and must return an
        // IDictionary. Anything else logs a warning and leaves the combo empty, since its items
        // were already cleared.
        if ((rc1.Tag as MethodInfo)?.Invoke(null, []) is not IDictionary son) {
            Logger.RecordWarning(StringTable.XN());

            return;
        }

        // Each entry becomes an item named and captioned with the key's text and tagged with the
        // value. dynamic reads Key and Value from the enumerated entry.
        foreach (object i in son) {
            dynamic entry = i;
            String name = ((object)entry.Key)?.ToString();
            object value = entry.Value;
            RibbonItem ri = new() {
                Name = name, Text = name, Tag = value
            };

            rc1.Items.Add(ri);
        }

        // Reselection matches by Name. For example, with "Level 2" chosen and new keys "Level 1"
        // and "Level 2", "Level 2" is selected again, while a name that no longer exists leaves
        // Current null.
        if (current != null) {
            rc1.Current = rc1.Items.FirstOrDefault(f => ((RibbonItem)f).Name == current.Name);
        }
    }

    #endregion Private methods

    #region Event handler

    /// <summary>
    /// Refills the combo when the property named by StringTable.XO() changes. RefreshComboItems
    /// itself returns early while the combo is hidden.
    /// </summary>
    private void OnComboPropertyChanged(object sender, PropertyChangedEventArgs e) {
        if (sender is RibbonCombo rc1 && e.PropertyName == StringTable.XO()) {
            RefreshComboItems(rc1);
        }
    }

    /// <summary>
    /// On that same property change, a visible item appends its entry. A hidden one removes the
    /// first entry with an equal target method, MethodName and DisplayName, and when none matches
    /// the list is left alone.
    /// </summary>
    private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
        if (sender is RibbonItem ri && e.PropertyName == StringTable.XO()) {
            MethodEntry i = RibbonLookup.ToMethodEntry(ri, false);

            if (ri.IsVisible) {
                methodEntries.Methods.Add(i);
            }
            else {
                int index = methodEntries.Methods.FindIndex(f => f.TargetMethod.Equals(i.TargetMethod) && f.MethodName == i.MethodName && f.DisplayName == i.DisplayName);
                if (index != -1) { methodEntries.Methods.RemoveAt(index); }
            }
        }
    }

    /// <summary>
    /// Adds a shortcut entry for the button on the next Idling event, keyed by the button Id and
    /// skipped when that Id is already registered. The tab's filter string is added only if it is
    /// not already present.
    /// </summary>
    private void RegisterShortcut(RibbonButton rb1, String tabName1, String panelName1) {
        // En lugar de realizar la verificación en cada evento Idling,
        // lo configuran para realizarlo solo una vez en el primer Idling,
        // y después se desea listo. Para evitar re-excutarlo.
        EventHandler<IdlingEventArgs>? handler = null;
        // The handler is first declared as null so the lambda can refer to itself and unsubscribe
        // after its first run, whether or not it added anything.
        handler = (_, _) => {
                if (!UIFramework.ShortcutsHelper.Commands.ContainsKey(rb1.Id)) {
                    UIFrameworkServices.ShortcutItem f = new() {
                        CommandName = ((CommandData)rb1.CommandParameter).cTQ,
                        CommandId = rb1.Id,
                        CommandPaths = tabName1 + StringTable.Text245() + panelName1,
                        ShortcutType = UIFrameworkServices.StType.RevitAPI
                    };
                    UIFramework.ShortcutsHelper.Commands.Add(rb1.Id, f);
                    String p = tabName1 + StringTable.awf();
                    if (!UIFramework.ShortcutsHelper.ShortcutFilter.Contains(p)) {
                        UIFramework.ShortcutsHelper.ShortcutFilter.Add(p);
                    }
                }

                AddIn.cTJ.cTj.Idling -= handler;
            }
        ;

        AddIn.cTJ.cTj.Idling += handler;
    }

    #endregion
}
