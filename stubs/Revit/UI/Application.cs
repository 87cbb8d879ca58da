// Stand-in for the host's UI application layer (Autodesk.Revit.UI): the objects the host hands an
// add-in at start-up and when it runs a command.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ElementSet : System.Collections.IEnumerable
    {
        private readonly List<Element> items = new List<Element>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Insert(Element element) => items.Add(element);
        public System.Collections.IEnumerator GetEnumerator() => items.GetEnumerator();
        /// <summary>The stand-in's system networks are lists of elements.</summary>
        public static implicit operator ElementSet(List<Element> elements) { var set = new ElementSet(); elements.ForEach(set.Insert); return set; }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
        public IDictionary<string, string> JournalData { get; } = new Dictionary<string, string>();
    }

    /// <summary>The host's running UI: the active document and its Idling pulse.</summary>
    public partial class UIApplication
    {
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application) { Application = application; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get => State.ActiveDocument; set => State.ActiveDocument = value; }
    }

    public partial class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }

    /// <summary>What an add-in gets in OnStartup: ribbon creation, events and the version.</summary>
    public partial class UIControlledApplication
    {
        public UIControlledApplication(Autodesk.Revit.ApplicationServices.ControlledApplication controlledApplication)
        {
            ControlledApplication = controlledApplication;
            Started();
        }

        partial void Started();

        public Autodesk.Revit.ApplicationServices.ControlledApplication ControlledApplication { get; }
    }
}
