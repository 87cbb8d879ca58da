// Stand-in for the host program: it does the host's part and no more. It reads the plug-in's .addin
// manifest, loads the assemblies it names, calls OnStartup of each application with the stand-in
// UIControlledApplication, prints the ribbon they built, opens a stand-in document, goes idle, and
// clicks a ribbon item when given a command's name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Host
{
    public class AddInEntry
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string AssemblyPath { get; set; }
        public string FullClassName { get; set; }
    }

    public static class Program
    {
        /// <summary>Reads the AddIn entries of a manifest; assembly paths are taken relative to the manifest.</summary>
        public static List<AddInEntry> ReadManifest(string manifestPath)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(manifestPath));
            return XDocument.Load(manifestPath).Root.Elements("AddIn").Select(e => new AddInEntry
            {
                Type = (string)e.Attribute("Type"),
                Name = (string)e.Element("Name") ?? (string)e.Element("Text"),
                AssemblyPath = Path.GetFullPath(Path.Combine(folder, ((string)e.Element("Assembly")).Replace('\\', '/'))),
                FullClassName = (string)e.Element("FullClassName"),
            }).ToList();
        }

        /// <summary>
        /// Host.exe MANIFEST [COMMAND]: starts the applications of the manifest, prints the ribbon
        /// they built, opens the stand-in document and goes idle; given a command's name (a ribbon
        /// item's name, its text or the last part of its id) it clicks that item and goes idle
        /// again, as the user does.
        /// </summary>
        public static int Main(string[] args)
        {
            string manifest = args.Length > 0 ? args[0] : "App.addin";
            // The licence code's setting points its licence, update and connectivity addresses at
            // the refusing licence-server stand-in, unless it is set already.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("APP_LICENSE_SERVER")))
                Environment.SetEnvironmentVariable("APP_LICENSE_SERVER", new LicenseServer.RefusingLicenseServer().BaseAddress);
            var session = new HostSession();
            foreach (var entry in ReadManifest(manifest).Where(e => e.Type == "Application"))
            {
                Console.WriteLine($"Starting {entry.FullClassName} from {Path.GetFileName(entry.AssemblyPath)}");
                try
                {
                    Console.WriteLine($"OnStartup: {session.Start(entry)}");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"OnStartup failed: {(ex is TargetInvocationException ? ex.InnerException : ex)}");
                }
            }
            Console.Write(session.DescribeRibbon());
            session.OpenStandInDocument();
            session.Idle();
            if (args.Length > 1)
            {
                Console.WriteLine($"Running {args[1]}");
                try
                {
                    session.Click(args[1]);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"The command failed: {(ex is TargetInvocationException ? ex.InnerException : ex)}");
                }
                session.Idle();
            }
            return 0;
        }
    }

    /// <summary>One run of the stand-in host: the applications it started and the UI objects it handed them.</summary>
    public class HostSession
    {
        public HostSession()
        {
            Autodesk.Windows.ComponentManager.ResetRibbon();
            ControlledApplication = new UIControlledApplication(new Autodesk.Revit.ApplicationServices.Application());
        }

        public UIControlledApplication ControlledApplication { get; }
        public UIApplication UIApplication => ControlledApplication.GetUIApplication();
        public List<IExternalApplication> Applications { get; } = new List<IExternalApplication>();

        public Result Start(AddInEntry entry)
        {
            Assembly assembly = Assembly.LoadFrom(entry.AssemblyPath);
            var app = (IExternalApplication)Activator.CreateInstance(assembly.GetType(entry.FullClassName, true));
            Applications.Add(app);
            ControlledApplication.LoadedApplications.Add(app);
            return app.OnStartup(ControlledApplication);
        }

        /// <summary>The host has nothing to do: raised external events and Idling handlers run.</summary>
        public void Idle() => UIApplication.RaiseIdling();

        /// <summary>Opens a small stand-in project (one level, project information) as the active document.</summary>
        public Document OpenStandInDocument()
        {
            var document = new Document("Stand-in project", "") { Application = UIApplication.Application };
            document.AddElement(new Level(document) { Name = "Level 1", Elevation = 0 });
            UIApplication.OpenDocument(document);
            return document;
        }

        /// <summary>Every ribbon item with its tab and panel, containers before their children.</summary>
        public IEnumerable<(Autodesk.Windows.RibbonTab Tab, Autodesk.Windows.RibbonPanel Panel, Autodesk.Windows.RibbonItem Item)> Items()
        {
            foreach (var tab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
                foreach (var panel in tab.Panels)
                    foreach (var item in panel.Source.Items)
                    {
                        yield return (tab, panel, item);
                        if (item is Autodesk.Windows.RibbonList list)
                            foreach (var child in list.Items.OfType<Autodesk.Windows.RibbonItem>()) yield return (tab, panel, child);
                    }
        }

        /// <summary>The ribbon as the user sees it: tabs, panels and items, with what is hidden marked.</summary>
        public string DescribeRibbon()
        {
            var text = new System.Text.StringBuilder("Ribbon:" + Environment.NewLine);
            foreach (var tab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
            {
                text.AppendLine($"  tab {tab.Id}{(tab.IsVisible ? "" : " (hidden)")}{(tab.IsContextualTab ? " (contextual)" : "")}");
                foreach (var panel in tab.Panels)
                {
                    var shown = new HashSet<object>(panel.Source.MainPanelItemsView);
                    text.AppendLine($"    panel {panel.Source.Title}{(panel.IsVisible ? "" : " (hidden)")}");
                    foreach (var item in panel.Source.Items)
                        text.AppendLine($"      {item.GetType().Name} {item.Id} \"{item.Text}\"{(item.IsVisible && shown.Contains(item) ? "" : " (hidden)")}");
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// The user clicks the ribbon item named <paramref name="name"/>: a button with a command
        /// handler gets it, others run their external command.
        /// </summary>
        public void Click(string name)
        {
            var item = Items().Select(i => i.Item).FirstOrDefault(i => i.Id == name || i.Name == name || i.Text == name || i.Id?.Split('%').LastOrDefault() == name)
                ?? throw new ArgumentException("No ribbon item is named " + name + ".");
            if (item is Autodesk.Windows.RibbonButton button && button.CommandHandler != null)
            {
                if (button.CommandHandler.CanExecute(button)) button.CommandHandler.Execute(button);
                else Console.WriteLine($"{name} is not available now.");
            }
            else UIFrameworkServices.ExternalCommandHelper.executeExternalCommand(item.Id);
        }

        /// <summary>The host closes: the ribbon unloads and the applications shut down.</summary>
        public void Close()
        {
            Autodesk.Windows.ComponentManager.Ribbon.RaiseUnloaded();
            foreach (var app in Applications) app.OnShutdown(ControlledApplication);
        }
    }
}
