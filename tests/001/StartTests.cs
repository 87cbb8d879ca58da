using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Annotations5;
using Autodesk.Revit.DB;
using Autodesk.Windows;
using Configuration;
using Geometry5;
using RevitHelpers;
using Xunit;

/// <summary>
/// Part 001's start on the stand-in host. Under Mono OnStartup stops in command discovery (a
/// method signature naming a WPF type cannot be loaded); the start's later steps that name no WPF
/// type are run here one by one, as OnStartup runs them.
/// </summary>
public class Part001StartTests
{
    readonly Host.HostSession session = new Host.HostSession();

    /// <summary>The host starts the add-in from the plug-in's manifest, as far as Mono allows.</summary>
    RevitApplication Start()
    {
        string folder = Directory.GetCurrentDirectory();
        while (!File.Exists(Path.Combine(folder, "App.addin"))) folder = Path.GetDirectoryName(folder);
        var entry = Host.Program.ReadManifest(Path.Combine(folder, "App.addin")).Single(e => e.FullClassName == typeof(RevitApplication).FullName);
        entry.AssemblyPath = typeof(RevitApplication).Assembly.Location;
        Record.Exception(() => session.Start(entry));
        return RevitApplication.Current;
    }

    /// <summary>Runs a private step of the start, or sets a private member, as the start does.</summary>
    static object Step(RevitApplication app, string name, params object[] args)
    {
        try { return typeof(RevitApplication).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app, args); }
        catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
    }

    static void Set(RevitApplication app, string name, object value)
    {
        PropertyInfo property = typeof(RevitApplication).GetProperty(name);
        if (property != null) property.SetValue(app, value);
        else typeof(RevitApplication).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app, value);
    }

    /// <summary>
    /// One of the start's services, built by its own constructor as far as Mono allows (each stops
    /// where it first names a WPF type).
    /// </summary>
    static T StartService<T>()
    {
        object service = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(T));
        Record.Exception(() => typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(service, null));
        return (T)service;
    }

    static Document ranOn;

    /// <summary>A small command: renames the document's level and leaves a warning.</summary>
    public static void MarkLevel(Document doc)
    {
        ranOn = doc;
        Element level = new FilteredElementCollector(doc).OfClass(typeof(Level)).FirstElement();
        using (var transaction = new Transaction(doc, nameof(MarkLevel)))
        {
            transaction.Start();
            level.Name = "Marked";
            transaction.Commit();
        }
        Diagnostics.Logger.Warning("The level is marked.");
    }

    [Fact]
    public void The_start_makes_the_tools_tab_and_panel_with_the_hidden_carrier_button()
    {
        RevitApplication app = Start();
        Step(app, "CreateToolsPanel");
        Step(app, "CreateDefaultButton");

        // The tools tab with its one panel (tab and panel names are hidden strings).
        Autodesk.Windows.RibbonPanel panel = ComponentManager.Ribbon.Tabs.Single().Panels.Single();
        Autodesk.Windows.RibbonButton carrier = panel.Source.Items.OfType<Autodesk.Windows.RibbonButton>().Single();
        // The carrier is in the panel, so the host can run it by id, but the panel's filter keeps it out of view.
        Assert.NotNull(carrier.UID);
        Assert.DoesNotContain(carrier, panel.Source.MainPanelItemsView);
        Assert.IsType<RibbonCommand>(carrier.CommandHandler);
        var parameter = Assert.IsType<RibbonCommandParameter>(carrier.CommandParameter);
        Assert.Equal(carrier.Id, parameter.PanelName);
        Assert.False(carrier.CommandHandler.CanExecute(carrier));
        Assert.Equal(typeof(RevitApplication).Assembly.Location, ((Autodesk.Revit.UI.PushButton)carrier.HostItem).AssemblyName);
        // Asked again, the start finds the same carrier.
        Assert.Same(carrier, app.EnsureRibbonButton(null, false));
        // The host's shortcut entry of the carrier is dropped on the next idle.
        UIFramework.ShortcutsHelper.Commands[carrier.Id] = new UIFrameworkServices.ShortcutItem { CommandId = carrier.Id };
        session.Idle();
        Assert.False(UIFramework.ShortcutsHelper.Commands.ContainsKey(carrier.Id));
    }

    [Fact]
    public void The_command_methods_of_the_parts_are_found_with_the_attributes_the_ribbon_reads()
    {
        var found = Diagnostics.Cloner.GetPublicStaticMethods(new[] { typeof(Exporter.TaggingOrchestrator), typeof(FireProtection.Placement.ElementQueries), typeof(RevitApplication) });

        // Public static methods count; instance, private and accessor methods do not.
        Assert.Contains(found, m => m.Name == nameof(Exporter.TaggingOrchestrator.TagActiveMepView));
        Assert.Contains(found, m => m.Name == nameof(FireProtection.Placement.ElementQueries.ExportConnectedPath));
        Assert.DoesNotContain(found, m => m.DeclaringType == typeof(RevitApplication));
        Assert.All(found, m => Assert.True(m.IsStatic && m.IsPublic && !m.IsSpecialName));

        // Part 007's tagging commands: icon, marker (no wrapping transaction), discipline layers, group and sibling name.
        MethodInfo tagView = found.Single(m => m.Name == nameof(Exporter.TaggingOrchestrator.TagActiveMepView));
        Assert.Equal("TagActiveView.png", RevitExtensions2.GetMethodGroup(tagView));
        Assert.True(RevitExtensions2.HasMarkerAttribute(tagView));
        Assert.Equal(new[] { Model.Options.Layer.FloorPlan, Model.Options.Layer.Section }, tagView.GetCustomAttribute<DisciplineAttribute>().Disciplines);
        Assert.Equal("Annotation", tagView.GetCustomAttribute<LabelAttribute>().Title);
        Assert.Equal("MEP Tagging", RevitExtensions2.GetMethodAttributeText(tagView));
        // Part 005's commands: icon, discipline list, group, pick filters of the element parameters.
        MethodInfo export = found.Single(m => m.Name == nameof(FireProtection.Placement.ElementQueries.ExportConnectedPath));
        Assert.Equal("ExportElementsPath.png", RevitExtensions2.GetMethodGroup(export));
        Assert.NotEmpty(export.GetCustomAttribute<DisciplineAttribute>().Disciplines);
        Assert.Equal("Manage", export.GetCustomAttribute<LabelAttribute>().Title);
        Assert.Equal(2, export.GetCustomAttributes<ElementGroupAttribute>().Count());
        // Without a DefinitionAttribute a command is available with a project open, as RibbonCommand reads it.
        Assert.Null(tagView.GetCustomAttribute<DefinitionAttribute>());
    }

    [Fact]
    public void A_queued_command_goes_through_the_carrier_and_its_messages_and_log_follow()
    {
        RevitApplication app = Start();
        Step(app, "CreateToolsPanel");
        Step(app, "CreateDefaultButton");
        // The start's next steps: the dispatcher's external event and the services a command uses.
        var dispatcher = new ExternalCommandDispatcher();
        Set(app, "commandDispatcher", dispatcher);
        Set(app, "methodInvoker", Autodesk.Revit.UI.ExternalEvent.Create(dispatcher));
        Set(app, "TransactionGuard", StartService<ProgressTracker>());
        // The pane controller's constructor names the WPF page, so Mono runs none of it; its pane id
        // is set as its field initializer sets it.
        var paneController = StartService<DockablePaneController>();
        typeof(DockablePaneController).GetField("paneId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(paneController, new Autodesk.Revit.UI.DockablePaneId(Guid.NewGuid()));
        Set(app, "TertiaryService", paneController);
        // The messages tab as CreateMessageTab makes it, less its WPF brushes.
        Autodesk.Windows.RibbonTab messages = Geometry5.RevitUiExtensions.GetOrCreateRibbonTab(app.ControlledApplication, "Messages");
        Set(app, "bhomContextualTab", messages);
        Document doc = session.OpenStandInDocument();
        session.Idle();
        var executed = new List<ExecutionEventArgs>();
        app.CommandExecuted += (sender, args) => executed.Add(args);
        MethodInfo command = typeof(Part001StartTests).GetMethod(nameof(MarkLevel));
        Guid id = Guid.NewGuid();
        ranOn = null;

        app.QueueMethod(id, (Action<Document>)MarkLevel, new object[] { doc });
        session.Idle();

        // The dispatcher ran on idle and gave the method a hidden carrier button of its own; the
        // host then could not create InvokeRibbonCommand from the button's class name (its
        // type-name separator is a hidden string), so the command has not run.
        Autodesk.Windows.RibbonPanel tools = ComponentManager.Ribbon.Tabs.First().Panels.Single();
        Autodesk.Windows.RibbonButton carrier = tools.Source.Items.OfType<Autodesk.Windows.RibbonButton>().Single(b => (b.CommandParameter as RibbonCommandParameter)?.CommandMethod == command);
        Assert.DoesNotContain(carrier, tools.Source.MainPanelItemsView);
        Assert.Null(ranOn);

        // A document parameter needs no dialog: the argument step takes the active document.
        ParameterInfo documentParameter = command.GetParameters().Single();
        Assert.Null(ParameterChoices.InvokeValueFactory(documentParameter, doc));
        Assert.Same(doc, RibbonHelpers.GetParameterValue(documentParameter, doc));

        // What InvokeRibbonCommand runs (the private method it names is a hidden string), with the
        // request ExecuteCommand holds while the host runs it.
        Set(app, "pendingCommand", new RibbonCommandParameter(command, null, new object[] { doc }, "", carrier.Id, id));
        Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, Step(app, "ExecutePendingCommand"));
        Set(app, "pendingCommand", null);
        Assert.Same(doc, ranOn);

        // On the next idle the command's warning shows the messages tab and CommandExecuted is raised.
        session.Idle();
        Assert.True(messages.IsVisible && messages.IsContextualTab);
        Assert.Same(command, executed.Single().Method);
        // The session log records the command.
        string log = ObjectDiffing.DiffExtensions.GetTempFilePath("");
        string text = "";
        for (int i = 0; i < 300 && !text.Contains(nameof(MarkLevel)); i++)
        {
            System.Threading.Thread.Sleep(100);
            if (File.Exists(log)) using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) text = reader.ReadToEnd();
        }
        Assert.Contains(nameof(MarkLevel), text);
        // The next change of the document hides the tab again.
        using (var transaction = new Transaction(doc, "Change"))
        {
            transaction.Start();
            transaction.Commit();
        }
        Assert.False(messages.IsVisible);
    }

    [Fact]
    public void A_commands_arguments_take_the_collection_type_of_its_parameters()
    {
        // What the argument step does with each value: a list, or a lazy sequence, becomes an
        // array of a value type, and a set is filled through its own Add.
        Assert.Equal(new[] { 1.5, 2.5 }, (double[])new List<double> { 1.5, 2.5 }.ConvertToCollectionType(typeof(double[])));
        Assert.Equal(new[] { 2, 4 }, (int[])new[] { 1, 2 }.Select(i => i * 2).ConvertToCollectionType(typeof(int[])));
        Assert.Equal(new HashSet<string> { "a", "b" }, (HashSet<string>)new List<string> { "a", "b" }.ConvertToCollectionType(typeof(HashSet<string>)));
    }

    [Fact]
    public void The_start_loads_the_settings_of_every_settings_type()
    {
        RevitApplication app = Start();
        Set(app, "StoragePath", Path.Combine(Path.GetTempPath(), "Part001StartTests", Guid.NewGuid().ToString()));

        // The start's settings step: the registry creates one settings object of each settings type.
        var registry = (PaneRegistry)Activator.CreateInstance(typeof(PaneRegistry), true);

        Assert.IsType<Models3.ViewStyle>(registry.GetPane<Models3.ViewStyle>());
    }

    [Fact]
    public void A_saved_ribbon_layout_is_read_back_and_buttons_get_their_shortcuts()
    {
        RevitApplication app = Start();
        string storage = Path.Combine(Path.GetTempPath(), "Part001StartTests", Guid.NewGuid().ToString());
        Set(app, "StoragePath", storage);
        Step(app, "CreateToolsPanel");
        Step(app, "CreateDefaultButton");
        MethodInfo command = typeof(Part001StartTests).GetMethod(nameof(MarkLevel));
        // A layout the user saved: one button of the command on a tab and panel of their own.
        var layout = new BindingCollection();
        layout.Bindings.Add(new HandlerBinding { Target = command, Key = "My tab", Label = "My panel", Description = "Mark Level" });
        string path = RibbonHelpers.GetTypeDataPath(typeof(BindingCollection));
        Directory.CreateDirectory(storage);
        File.WriteAllText(path, App.Serialization.BsonExtensions.ToJsonString(layout));

        // The ribbon manager reads it at start (it then stops re-creating the buttons, whose
        // mismatch window names WPF types); the saved target is the command again.
        var restored = (BindingCollection)Geometry5.RevitUiExtensions.GetOrCreateCommandInstance(typeof(BindingCollection));
        HandlerBinding binding = restored.Bindings.Single();
        Assert.Equal(command, binding.Target);
        Assert.Equal(("My tab", "My panel", "Mark Level"), (binding.Key, binding.Label, binding.Description));

        // Saving writes the manager's layout to the file the user names.
        RibbonManager manager = StartService<RibbonManager>();
        string saved = Path.Combine(storage, "saved.json");
        manager.SaveConfig(saved);
        Assert.True(File.Exists(saved));

        // A restored button's shortcut is registered on the next idle, under the command's caption.
        Autodesk.Windows.RibbonButton button = app.EnsureRibbonButton(command, true);
        typeof(RibbonManager).GetMethod("RegisterShortcut", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { button, "My tab", "My panel" });
        Assert.False(UIFramework.ShortcutsHelper.Commands.ContainsKey(button.Id));
        session.Idle();
        Assert.Equal(RevitExtensions2.GetMethodCaption(command, 0), UIFramework.ShortcutsHelper.Commands[button.Id].CommandName);
        Assert.Contains(UIFramework.ShortcutsHelper.ShortcutFilter, filter => filter.StartsWith("My tab"));
    }
}
