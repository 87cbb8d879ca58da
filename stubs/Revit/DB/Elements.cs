// Stand-in for the host's element model (Autodesk.Revit.DB): ids, elements, categories, parameters,
// locations, types, levels. Elements live in an in-memory Document (Document.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId : IComparable<ElementId>, IEquatable<ElementId>
    {
        public static ElementId InvalidElementId => new ElementId(-1L);

        public ElementId(int id) { Value = id; }
        public ElementId(long id) { Value = id; }
        public ElementId(BuiltInCategory category) { Value = (long)category; }
        public ElementId(BuiltInParameter parameter) { Value = (long)parameter; }

        public long Value { get; }
        public int IntegerValue => (int)Value;

        public int CompareTo(ElementId other) => Value.CompareTo(other?.Value ?? long.MinValue);
        public bool Equals(ElementId other) => other is object && other.Value == Value;
        public override bool Equals(object obj) => obj is ElementId other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();

        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public static bool operator <(ElementId a, ElementId b) => a.CompareTo(b) < 0;
        public static bool operator >(ElementId a, ElementId b) => a.CompareTo(b) > 0;
    }

    public enum CategoryType { Invalid = 0, Model = 1, Annotation = 2, Internal = 3, AnalyticalModel = 4 }

    public partial class Category
    {
        public Category(BuiltInCategory builtInCategory, string name, CategoryType type = CategoryType.Model)
        {
            BuiltInCategory = builtInCategory; Name = name; CategoryType = type; Id = new ElementId(builtInCategory);
        }

        public ElementId Id { get; }
        public string Name { get; set; }
        public BuiltInCategory BuiltInCategory { get; }
        public CategoryType CategoryType { get; }
        public bool IsTagCategory => Name != null && Name.EndsWith("Tags", StringComparison.Ordinal);
        public Category Parent { get; set; }
        public bool AllowsBoundParameters { get; set; } = true;

        /// <summary>The category of the document with that built-in id, made on first use.</summary>
        public static Category GetCategory(Document document, BuiltInCategory categoryId) => document.Settings.Categories.get_Item(categoryId);
        public static Category GetCategory(Document document, ElementId categoryId) => document.Settings.Categories.get_Item((BuiltInCategory)categoryId.Value);
    }

    public partial class Categories : IEnumerable<Category>
    {
        private readonly Dictionary<BuiltInCategory, Category> items = new Dictionary<BuiltInCategory, Category>();

        public Category get_Item(BuiltInCategory category)
        {
            if (!items.TryGetValue(category, out var c))
            {
                string name = category.ToString().StartsWith("OST_") ? category.ToString().Substring(4) : category.ToString();
                items[category] = c = new Category(category, name, name.EndsWith("Tags") ? CategoryType.Annotation : CategoryType.Model);
            }
            return c;
        }

        public Category get_Item(string name) => items.Values.FirstOrDefault(c => c.Name == name);
        public int Size => items.Count;
        public IEnumerator<Category> GetEnumerator() => items.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public enum StorageType { None = 0, Integer = 1, Double = 2, String = 3, ElementId = 4 }

    public partial class Definition
    {
        public Definition(string name, ForgeTypeId dataType = null) { Name = name; dataType0 = dataType; }
        public string Name { get; }
        private readonly ForgeTypeId dataType0;
        /// <summary>The spec of the parameter's values (length, area, text …).</summary>
        public ForgeTypeId GetDataType() => dataType0 ?? new ForgeTypeId(string.Empty);
    }

    public partial class InternalDefinition : Definition
    {
        public InternalDefinition(string name, BuiltInParameter builtIn) : base(name) { BuiltInParameter = builtIn; }
        public BuiltInParameter BuiltInParameter { get; }
    }

    /// <summary>A named value on an element. Stored as the host stores it: doubles in internal units.</summary>
    public partial class Parameter
    {
        private object value;

        public Parameter(Element element, string name, StorageType storageType, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            Element = element; StorageType = storageType; Definition = new InternalDefinition(name, builtIn);
            Id = new ElementId(builtIn == BuiltInParameter.INVALID ? name.GetHashCode() & 0x7fffffff : (long)builtIn);
        }

        public Element Element { get; }
        public ElementId Id { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; set; }
        public bool IsShared { get; set; }
        public bool HasValue => value != null;
        public Guid GUID { get; set; }

        public double AsDouble() => value is double d ? d : value is int i ? i : 0.0;
        public int AsInteger() => value is int i ? i : 0;
        public string AsString() => StorageType == StorageType.String ? value as string : null;
        public ElementId AsElementId() => value as ElementId ?? ElementId.InvalidElementId;

        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return HasValue ? AsDouble().ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) : null;
                case StorageType.Integer: return HasValue ? AsInteger().ToString() : null;
                case StorageType.ElementId: return Element?.Document?.GetElement(AsElementId())?.Name;
                default: return AsString();
            }
        }

        public bool Set(double v) { if (IsReadOnly || StorageType != StorageType.Double) return false; value = v; return true; }
        public bool Set(int v) { if (IsReadOnly || StorageType != StorageType.Integer) return false; value = v; return true; }
        public bool Set(string v) { if (IsReadOnly || StorageType != StorageType.String) return false; value = v; return true; }
        public bool Set(ElementId v) { if (IsReadOnly || StorageType != StorageType.ElementId) return false; value = v; return true; }
    }

    public class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> items;
        public ParameterSet(List<Parameter> items) { this.items = items; }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IEnumerator<Parameter> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Location
    {
        /// <summary>Moves the element by the translation; false where its location cannot move.</summary>
        public virtual bool Move(XYZ translation) => false;
    }

    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point, double rotation = 0) { Point = point; Rotation = rotation; }
        public virtual XYZ Point { get; set; }
        public double Rotation { get; set; }
        public override bool Move(XYZ translation) { Point = Point + translation; return true; }
    }

    /// <summary>The location of a tag: its head point, so moving the location moves the head.</summary>
    internal sealed class TagHeadLocation : LocationPoint
    {
        private readonly System.Func<XYZ> getHead;
        private readonly System.Action<XYZ> setHead;

        public TagHeadLocation(System.Func<XYZ> getHead, System.Action<XYZ> setHead) : base(null) { this.getHead = getHead; this.setHead = setHead; }

        public override XYZ Point { get => getHead?.Invoke(); set => setHead?.Invoke(value); }
    }

    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; set; }
        public override bool Move(XYZ translation) { Curve = Curve.CreateTransformed(Transform.CreateTranslation(translation)); return true; }
    }

    public partial class Element : IDisposable
    {
        private readonly List<Parameter> parameters = new List<Parameter>();

        public Element(Document document) { Document = document; }

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId => Document == null ? Id.ToString() : $"{Document.Title}-{Id.Value:x8}";
        public virtual string Name { get; set; } = string.Empty;
        public Category Category { get; set; }
        public Location Location { get; set; }
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public bool ViewSpecific => OwnerViewId != ElementId.InvalidElementId;
        public ElementId GroupId { get; set; } = ElementId.InvalidElementId;
        public WorksetId WorksetId { get; set; } = WorksetId.InvalidWorksetId;
        public bool Pinned { get; set; }
        public bool IsValidObject => Document != null && Document.GetElement(Id) == this;
        public ParameterSet Parameters => new ParameterSet(parameters);

        /// <summary>The element's type id; set by the stand-in document's builder.</summary>
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId GetTypeId() => TypeId;

        /// <summary>Adds a parameter to the stand-in element (as the host does when it binds one).</summary>
        public Parameter AddParameter(string name, StorageType storageType, object value = null, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            var p = new Parameter(this, name, storageType, builtIn);
            switch (value)
            {
                case double d: p.Set(d); break;
                case int i: p.Set(i); break;
                case string s: p.Set(s); break;
                case ElementId id: p.Set(id); break;
            }
            parameters.Add(p);
            return p;
        }

        public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.Definition.Name == name);
        public IList<Parameter> GetParameters(string name) => parameters.Where(p => p.Definition.Name == name).ToList();
        public Parameter get_Parameter(BuiltInParameter parameterId) => parameters.FirstOrDefault(p => ((InternalDefinition)p.Definition).BuiltInParameter == parameterId);
        public Parameter get_Parameter(Guid guid) => parameters.FirstOrDefault(p => p.GUID == guid);
        public Parameter get_Parameter(Definition definition) => parameters.FirstOrDefault(p => p.Definition.Name == definition.Name);

        /// <summary>Axis-aligned box of the element's location, or the box the builder set.</summary>
        public BoundingBoxXYZ BoundingBox { get; set; }
        public virtual BoundingBoxXYZ get_BoundingBox(View view)
        {
            if (BoundingBox != null) return BoundingBox;
            switch (Location)
            {
                case LocationPoint lp: return new BoundingBoxXYZ { Min = lp.Point, Max = lp.Point };
                case LocationCurve lc:
                    XYZ a = lc.Curve.GetEndPoint(0), b = lc.Curve.GetEndPoint(1);
                    return new BoundingBoxXYZ { Min = new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)), Max = new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)) };
            }
            return null;
        }

        /// <summary>Extensible storage: the entity of each schema stored on this element.</summary>
        private readonly Dictionary<Guid, ExtensibleStorage.Entity> entities = new Dictionary<Guid, ExtensibleStorage.Entity>();
        public ExtensibleStorage.Entity GetEntity(ExtensibleStorage.Schema schema) => schema != null && entities.TryGetValue(schema.GUID, out var e) ? e : new ExtensibleStorage.Entity();
        public void SetEntity(ExtensibleStorage.Entity entity) { if (entity?.Schema == null) throw new Autodesk.Revit.Exceptions.ArgumentException("The entity is not valid."); entities[entity.Schema.GUID] = entity; }
        public bool DeleteEntity(ExtensibleStorage.Schema schema) => schema != null && entities.Remove(schema.GUID);

        /// <summary>The elements that depend on this one: its sketches, the instances it hosts or nests, its view's own elements.</summary>
        public IList<ElementId> GetDependentElements(ElementFilter filter) => Document.Elements
            .Where(e => e != this && (e is Sketch s && s.OwnerId == Id || e is FamilyInstance f && (f.Host == this || f.SuperComponent == this) || e.OwnerViewId == Id))
            .Where(e => filter == null || filter.PassesElement(e)).Select(e => e.Id).ToList();

        /// <summary>The element's geometry; set by the stand-in document's builder.</summary>
        public GeometryElement Geometry { get; set; }
        public virtual GeometryElement get_Geometry(Options options)
        {
            if (options != null && options.ComputeReferences && Geometry != null)
                foreach (var solid in Geometry.OfType<Solid>()) solid.Owner = this;
            return Geometry;
        }

        public void Dispose() { }
    }

    public class ElementType : Element
    {
        public ElementType(Document document) : base(document) { }
        public string FamilyName { get; set; } = string.Empty;

        /// <summary>A copy of the type under a new name, with the same parameter values.</summary>
        public ElementType Duplicate(string name)
        {
            if (!Document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not modifiable: no transaction is open.");
            var copy = (ElementType)Activator.CreateInstance(GetType(), Document);
            copy.Name = name; copy.FamilyName = FamilyName; copy.Category = Category;
            if (this is FamilySymbol symbol) ((FamilySymbol)copy).Family = symbol.Family;
            foreach (var p in Parameters)
            {
                object value = p.StorageType == StorageType.Double ? p.AsDouble() : p.StorageType == StorageType.Integer ? p.AsInteger() : p.StorageType == StorageType.String ? p.AsString() : (object)p.AsElementId();
                copy.AddParameter(p.Definition.Name, p.StorageType, p.HasValue ? value : null, ((InternalDefinition)p.Definition).BuiltInParameter).IsReadOnly = p.IsReadOnly;
            }
            return Document.AddElement(copy);
        }
    }

    public class Family : Element
    {
        public Family(Document document) : base(document) { }
        public Category FamilyCategory { get; set; }
        public ElementId FamilyCategoryId => FamilyCategory?.Id;
        public ISet<ElementId> GetFamilySymbolIds() => new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.Family == this).Select(s => s.Id));
        public bool IsInPlace { get; set; }
        public FamilyPlacementType FamilyPlacementType { get; set; } = FamilyPlacementType.OneLevelBased;
        /// <summary>The family's own document, opened by Document.EditFamily (stubs/Revit/DB/Mep.cs).</summary>
        public Document FamilyDocument { get; set; }
    }

    public partial class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document) : base(document) { }
        public Family Family { get; set; }
        public bool IsActive { get; private set; }
        public void Activate() { IsActive = true; }
    }

    public partial class FamilyInstance : Instance
    {
        public FamilyInstance(Document document) : base(document) { }
        public FamilySymbol Symbol { get; set; }
        public Element Host { get; set; }
        /// <summary>The family instance this one is nested in.</summary>
        private MEPModel mepModel;
        /// <summary>The MEP side of the instance: its connectors.</summary>
        public MEPModel MEPModel => mepModel ?? (mepModel = Category?.Id?.IntegerValue == (int)BuiltInCategory.OST_MechanicalEquipment ? new Mechanical.MechanicalEquipment(this)
            : Category?.Id?.IntegerValue == (int)BuiltInCategory.OST_ElectricalEquipment ? new Electrical.ElectricalEquipment(this) : new MEPModel(this));
        public Element SuperComponent { get; set; }
        public ICollection<ElementId> GetSubComponentIds() => Document.Elements.OfType<FamilyInstance>().Where(f => f.SuperComponent == this).Select(f => f.Id).ToList();
        public XYZ FacingOrientation { get; set; } = XYZ.BasisY;
        public XYZ HandOrientation { get; set; } = XYZ.BasisX;
        public Transform GetTransform()
        {
            var t = Transform.Identity;
            t.BasisX = HandOrientation; t.BasisY = FacingOrientation; t.BasisZ = HandOrientation.CrossProduct(FacingOrientation);
            t.Origin = (Location as LocationPoint)?.Point ?? XYZ.Zero;
            return t;
        }
    }

    public class Level : Element
    {
        public Level(Document document) : base(document) { }
        public double Elevation { get; set; }
        public double ProjectElevation => Elevation;
        public static Level Create(Document document, double elevation) => document.AddElement(new Level(document) { Elevation = elevation });
        public Reference GetPlaneReference() => new Reference(this);
    }

    public class WorksetId : IEquatable<WorksetId>
    {
        public static WorksetId InvalidWorksetId => new WorksetId(-1);
        public WorksetId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public bool Equals(WorksetId other) => other is object && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => obj is WorksetId w && Equals(w);
        public override int GetHashCode() => IntegerValue;
        public static bool operator ==(WorksetId a, WorksetId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(WorksetId a, WorksetId b) => !(a == b);
    }
}
