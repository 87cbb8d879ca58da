// Stand-in for the host program: it does the host's part and no more. It reads the plug-in's .addin
// manifest, loads the assemblies it names, calls OnStartup of each application with the stand-in
// UIControlledApplication and reports the result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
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

        public static int Main(string[] args)
        {
            string manifest = args.Length > 0 ? args[0] : "App.addin";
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
            return 0;
        }
    }

    /// <summary>One run of the stand-in host: the applications it started and the UI objects it handed them.</summary>
    public class HostSession
    {
        public HostSession()
        {
            ControlledApplication = new UIControlledApplication(new Autodesk.Revit.ApplicationServices.ControlledApplication());
        }

        public UIControlledApplication ControlledApplication { get; }
        public List<IExternalApplication> Applications { get; } = new List<IExternalApplication>();

        public Result Start(AddInEntry entry)
        {
            Assembly assembly = Assembly.LoadFrom(entry.AssemblyPath);
            var app = (IExternalApplication)Activator.CreateInstance(assembly.GetType(entry.FullClassName, true));
            Applications.Add(app);
            return app.OnStartup(ControlledApplication);
        }
    }
}
