// Stand-in for the host's API (Autodesk.Revit.DB): family files and their loading, family documents
// (a template opened, an extrusion built and aligned, the document saved), host objects and their types,
// materials. A stand-in family file is a text file that lists the family's type names, one a line; the
// family takes the file's name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public interface IFamilyLoadOptions
    {
        bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues);
        bool OnSharedFamilyFound(Family sharedFamily, bool familyInUse, out FamilySource source, out bool overwriteParameterValues);
    }

    public enum FamilySource { Family = 0, Project = 1 }

    public enum FamilyPlacementType { Invalid = -1, OneLevelBased = 0, OneLevelBasedHosted, TwoLevelsBased, ViewBased, WorkPlaneBased, CurveBased, CurveBasedDetail, CurveDrivenStructural, Adaptive }
    public enum FamilyHostingBehavior { None = 0, Wall, Floor, Ceiling, Roof, Face }

    public partial class HostObject : Element
    {
        public HostObject(Document document) : base(document) { }
    }

    public partial class HostObjAttributes : ElementType
    {
        public HostObjAttributes(Document document) : base(document) { }
    }

    public class HostedSweep : HostObject
    {
        public HostedSweep(Document document) : base(document) { }
    }

    public class CurtainGridLine : Element
    {
        public CurtainGridLine(Document document) : base(document) { }
    }

    public abstract class CurtainSystemBase : HostObject
    {
        protected CurtainSystemBase(Document document) : base(document) { }
    }

    public partial class Material : Element
    {
        public Material(Document document) : base(document) { }
    }

    public partial class ReferencePlane : Element
    {
        private readonly Plane plane;
        public ReferencePlane(Document document, Plane plane) : base(document) { this.plane = plane; }
        public Plane GetPlane() => plane;
        public Reference GetReference() => new Reference(this);
    }

    /// <summary>A solid (or void) extrusion of a family document, on its sketch.</summary>
    public class Extrusion : Element
    {
        public Extrusion(Document document) : base(document) { }
        public Sketch Sketch { get; internal set; }
        public bool IsSolid { get; internal set; }
    }

    /// <summary>A dimension; an alignment locks two references together.</summary>
    public partial class Dimension : Element
    {
        public Dimension(Document document) : base(document) { }
    }

    /// <summary>Creates the elements of a family document.</summary>
    public class FamilyItemFactory
    {
        private readonly Document document;
        internal FamilyItemFactory(Document document) { this.document = document; }

        /// <summary>The profile's first loop swept along the sketch plane's normal to the end offset; its faces carry references to it.</summary>
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            CheckModifiableFamily();
            var loop = CurveLoop.Create(profile.get_Item(0).Cast<Curve>().ToList());
            var solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, sketchPlane.GetPlane().Normal, end);
            var extrusion = document.AddElement(new Extrusion(document) { IsSolid = isSolid });
            foreach (Face face in solid.Faces) face.Reference = new Reference(extrusion);
            extrusion.Geometry = new GeometryElement(new GeometryObject[] { solid });
            extrusion.Sketch = document.AddElement(new Sketch(document) { OwnerId = extrusion.Id, SketchPlane = sketchPlane });
            return extrusion;
        }

        public Dimension NewAlignment(View view, Reference reference1, Reference reference2)
        {
            CheckModifiableFamily();
            if (reference1 == null || reference2 == null) throw new Autodesk.Revit.Exceptions.ArgumentException("Both references are needed for an alignment.");
            return document.AddElement(new Dimension(document) { OwnerViewId = view.Id });
        }

        private void CheckModifiableFamily()
        {
            if (!document.IsFamilyDocument) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not a family document.");
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not modifiable: no transaction is open.");
        }
    }

    public partial class Document
    {
        /// <summary>The type names of a family document (read from its file, written by SaveAs).</summary>
        internal List<string> FamilyTypeNames { get; set; } = new List<string>();

        public FamilyItemFactory FamilyCreate => new FamilyItemFactory(this);

        public bool LoadFamily(string filename, out Family family) => LoadFamily(filename, null, out family);

        /// <summary>Loads the family file; a family of that name already here is reloaded only when the options say so.</summary>
        public bool LoadFamily(string filename, IFamilyLoadOptions familyLoadOptions, out Family family)
        {
            family = null;
            if (!ReadFamilyFile(filename, out string name, out List<string> types)) return false;
            family = LoadTypes(name, types, familyLoadOptions);
            return family != null;
        }

        /// <summary>Loads one type of the family file; false when the file lacks it or it is here already and not to be reloaded.</summary>
        public bool LoadFamilySymbol(string filename, string name, IFamilyLoadOptions familyLoadOptions, out FamilySymbol symbol)
        {
            symbol = null;
            if (!ReadFamilyFile(filename, out string familyName, out List<string> types) || !types.Contains(name)) return false;
            var family = LoadTypes(familyName, new List<string> { name }, familyLoadOptions);
            symbol = family == null ? null : Elements.OfType<FamilySymbol>().FirstOrDefault(s => s.Family == family && s.Name == name);
            return symbol != null;
        }

        /// <summary>Writes the family document to a family file.</summary>
        public void SaveAs(string filepath)
        {
            File.WriteAllLines(filepath, FamilyTypeNames);
            PathName = filepath;
            IsModified = false;
        }

        private bool ReadFamilyFile(string filename, out string name, out List<string> types)
        {
            if (!IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not modifiable: no transaction is open.");
            name = Path.GetFileNameWithoutExtension(filename);
            types = File.Exists(filename) ? File.ReadAllLines(filename).Select(line => line.Trim()).Where(line => line.Length != 0).ToList() : null;
            if (types != null && types.Count == 0) types.Add(name);
            return types != null;
        }

        private Family LoadTypes(string name, List<string> types, IFamilyLoadOptions options)
        {
            var family = Elements.OfType<Family>().FirstOrDefault(f => f.Name == name);
            if (family != null)
            {
                var symbols = Elements.OfType<FamilySymbol>().Where(s => s.Family == family).ToList();
                bool inUse = Elements.OfType<FamilyInstance>().Any(i => symbols.Contains(i.Symbol));
                if (options == null || !options.OnFamilyFound(inUse, out _)) return null;
            }
            else family = AddElement(new Family(this) { Name = name });
            foreach (var type in types.Where(t => !Elements.OfType<FamilySymbol>().Any(s => s.Family == family && s.Name == t)))
                AddElement(new FamilySymbol(this) { Name = type, Family = family, FamilyName = name, Category = family.FamilyCategory });
            return family;
        }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralMaterialType { Undefined = 0, Steel, Concrete, Wood, Other, PrecastConcrete, Generic, Aluminum }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        /// <summary>Opens a family file or template as a family document of this application.</summary>
        public Autodesk.Revit.DB.Document OpenDocumentFile(string modelPath)
        {
            if (!File.Exists(modelPath)) throw new Autodesk.Revit.Exceptions.ArgumentException("The file does not exist: " + modelPath);
            return new Autodesk.Revit.DB.Document(Path.GetFileNameWithoutExtension(modelPath), modelPath)
            {
                IsFamilyDocument = true, Application = this,
                FamilyTypeNames = File.ReadAllLines(modelPath).Select(line => line.Trim()).Where(line => line.Length != 0).ToList(),
            };
        }
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        public UIApplication Application => new UIApplication(Document.Application);
    }
}
