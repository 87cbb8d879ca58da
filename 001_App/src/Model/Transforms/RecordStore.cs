/*
 * Keeps keyed application data in RecordStore instances, and StoreRegistry holds those stores and
 * nested transform maps in static dictionaries. It also declares class and method attributes, an
 * exception type and an export settings record. Two small immutable generic pair types give value
 * equality over two members, and FilterByFlags uses ElementSpacePair to carry each item alongside
 * its flag through a LINQ pipeline. The geometry extensions turn a wall or a polyline into a
 * prism-like set of outlines: the base, a copy lifted by a height, and one closed quad per edge.
 * StoreRegistry's collections exist as soon as any of its members is first touched, so callers
 * need no setup call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.CSharp.RuntimeBinder;
using System.Diagnostics;
using System.Runtime;
using MongoDB.Bson;
using Newtonsoft.Json;
namespace Model.Transforms {
    /// <summary>
    /// Bag of string-keyed dictionaries that each start empty per instance. Every setter swaps the
    /// whole dictionary reference rather than merging, so code that kept the old dictionary keeps
    /// seeing the replaced one.
    /// </summary>
    public  class RecordStore {
        /// <summary>
        /// Starts from a string-table value rather than a literal, so its default follows whatever
        /// Text010 returns.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  string defaultKey = Resources.StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, string> headers = new Dictionary<string, string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, string> tags = new Dictionary<string, string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, string> labels = new Dictionary<string, string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, string> aliases = new Dictionary<string, string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, BsonDocument> documents = new Dictionary<string, BsonDocument>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, BsonDocument> snapshots = new Dictionary<string, BsonDocument>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, MapTransform> entries = new Dictionary<string, MapTransform>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, MapTransform> lookups = new Dictionary<string, MapTransform>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, string> notes = new Dictionary<string, string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  Dictionary<string, string> comments = new Dictionary<string, string>();
        public string DefaultKey { get => this.defaultKey; set => defaultKey = value; }
        public Dictionary<string, string> Headers { get => this.headers; set => headers = value; }
        public Dictionary<string, string> Tags { get => this.tags; set => tags = value; }
        public Dictionary<string, string> Labels { get => this.labels; set => labels = value; }
        public Dictionary<string, string> Aliases { get => this.aliases; set => aliases = value; }
        public Dictionary<string, BsonDocument> Documents { get => this.documents; set => documents = value; }
        public Dictionary<string, BsonDocument> Snapshots { get => this.snapshots; set => snapshots = value; }
        public Dictionary<string, MapTransform> Entries { get => this.entries; set => entries = value; }
        public Dictionary<string, MapTransform> Lookups { get => this.lookups; set => lookups = value; }
        public Dictionary<string, string> Notes { get => this.notes; set => notes = value; }
        public Dictionary<string, string> Comments { get => this.comments; set => comments = value; }
    }
    /// <summary>
    /// The static constructor runs once, before the first read or write of any of the three
    /// properties, so they are never null unless a caller assigns null through a setter.
    /// </summary>
    public static class StoreRegistry {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static Dictionary<string, Dictionary<string, MapTransform>> nestedEntries;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static Dictionary<string, Dictionary<string, MapTransform>> nestedLookups;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static Dictionary<string, RecordStore> documentStores;
        internal static Dictionary<string, Dictionary<string, MapTransform>> NestedEntries { get => nestedEntries; set => nestedEntries = value; }
        internal static Dictionary<string, Dictionary<string, MapTransform>> NestedLookups { get => nestedLookups; set => nestedLookups = value; }
        internal static Dictionary<string, RecordStore> DocumentStores { get => documentStores; set => documentStores = value; }
        static StoreRegistry() {
            nestedEntries = new Dictionary<string, Dictionary<string, MapTransform>>();
            nestedLookups = new Dictionary<string, Dictionary<string, MapTransform>>();
            documentStores = new Dictionary<string, RecordStore>();
            // Registration happens here, next to the dictionary creation, so it takes place once
            // per type initialization and before any registry member is used.
            BsonTools.DocumentTypeResolver.RegisterAttributedHandlers(Resources.StringTable.Text010());
        }
    }
}
namespace Annotations {
    /// <summary>
    /// Only one per class. Major and Minor can be set only through the constructor because their
    /// setters are private.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class VersionAttribute : Attribute, App.Contracts3.IDescribed, App.Contracts3.IRecord {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  int major = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  int minor = 0;
        public virtual int Major { get => this.major; private set => major = value; }
        public virtual int Minor { get => this.minor; private set => minor = value; }
        public VersionAttribute(int major, int minor) {
            Major = major;
            Minor = minor;
        }
    }
    /// <summary>
    /// Same rules as VersionAttribute: one per class, with Low and High fixed by the constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class RevisionAttribute : Attribute, App.Contracts3.IDescribed, App.Contracts3.IRecord {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  int low = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  int high = 0;
        public virtual int Low { get => this.low; private set => low = value; }
        public virtual int High { get => this.high; private set => high = value; }
        public RevisionAttribute(int low, int high) {
            Low = low;
            High = high;
        }
    }
    /// <summary>
    /// Allowed several times on one method, each instance carrying its own description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class TagAttribute : Attribute, App.Contracts3.IDescribed, App.Contracts3.IRecord {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  string description = Resources.StringTable.Text010();
        public virtual string Description { get => this.description; private set => description = value; }
        public TagAttribute(string description) {
            Description = description;
        }
    }
    /// <summary>
    /// Carries only a message, since no constructor taking an inner exception is declared.
    /// </summary>
    public class StorageException : Exception, App.Contracts3.IDescribed, App.Contracts3.IRecord {
        public StorageException(string message) : base(message) {
        }
    }
    /// <summary>
    /// All four text fields start from the same string-table value.
    /// </summary>
    public class ExportSettings : App.Attachments.TimestampedRecord {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  string title = Resources.StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  string subtitle = Resources.StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  string caption = Resources.StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  string footer = Resources.StringTable.Text010();
        /// <summary>
        /// New settings start in ReadWrite mode, and State overrides the base member so reads and
        /// writes go to this field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private  App.Attachments.AccessMode state = App.Attachments.AccessMode.ReadWrite;
        public virtual string Title { get => this.title; set => title = value; }
        public virtual string Subtitle { get => this.subtitle; set => subtitle = value; }
        public virtual string Caption { get => this.caption; set => caption = value; }
        public virtual string Footer { get => this.footer; set => footer = value; }
        public override App.Attachments.AccessMode State { get => this.state; set => state = value; }
    }
}
/// <summary>
/// Immutable pair, because both members are readonly and set once in the constructor.
/// </summary>
[DebuggerDisplay("\\{ elem = {elem}, inSpace = {inSpace} }", Type = "<Anonymous Type>")]
internal sealed class ElementSpacePair<TElement, TInSpace> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly TElement element;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly TInSpace inSpace;
    public TElement Element { get => this.element; }
    public TInSpace InSpace { get => this.inSpace; }
    [DebuggerHidden]
    public ElementSpacePair(TElement elem, TInSpace inSpace) {
        element = elem;
        this.inSpace = inSpace;
    }
    [DebuggerHidden]
    public override bool Equals(object obj) {
        var other = obj as ElementSpacePair<TElement, TInSpace>;
        return ReferenceEquals(this, other) || other != null
            && EqualityComparer<TElement>.Default.Equals(element, other.element)
            && EqualityComparer<TInSpace>.Default.Equals(inSpace, other.inSpace);
    }
    [DebuggerHidden]
    public override int GetHashCode() => (unchecked(1892477068 * -1521134295) + EqualityComparer<TElement>.Default.GetHashCode(element)) * -1521134295 + EqualityComparer<TInSpace>.Default.GetHashCode(inSpace);
    [DebuggerHidden]
    public override string ToString() => string.Format(Resources.StringTable.aBP(), new object[]{
        element != null ? element.ToString() : null,
        inSpace != null ? inSpace.ToString() : null});
}
/// <summary>
/// Same shape and equality rules as ElementSpacePair, here pairing a node with a distance value.
/// </summary>
[DebuggerDisplay("\\{ Node = {Node}, Distance2 = {Distance2} }", Type = "<Anonymous Type>")]
internal sealed class NodeDistance2<TNode, TDistance> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly TNode node;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly TDistance distance2;
    public TNode Node { get => this.node; }
    public TDistance Distance2 { get => this.distance2; }
    [DebuggerHidden]
    public NodeDistance2(TNode node, TDistance distance2) {
        this.node = node;
        this.distance2 = distance2;
    }
    [DebuggerHidden]
    public override bool Equals(object obj) {
        var other = obj as NodeDistance2<TNode, TDistance>;
        return ReferenceEquals(this, other) || other != null
            && EqualityComparer<TNode>.Default.Equals(node, other.node)
            && EqualityComparer<TDistance>.Default.Equals(distance2, other.distance2);
    }
    [DebuggerHidden]
    public override int GetHashCode() => (unchecked(1184158651 * -1521134295) + EqualityComparer<TNode>.Default.GetHashCode(node)) * -1521134295 + EqualityComparer<TDistance>.Default.GetHashCode(distance2);
    [DebuggerHidden]
    public override string ToString() => string.Format(Resources.StringTable.aBp(), new object[]{
        node != null ? node.ToString() : null,
        distance2 != null ? distance2.ToString() : null});
}
namespace GraphBuilding {
    public static class OffsetExtensions {
        /// <summary>
        /// Returns the items whose matching flag from CheckPointsOnNode is true, in their original
        /// order. A null wall gives a new empty list without calling the check.
        /// </summary>
        public static List<Records4.IDescribable> FilterByFlags(this Model.Nodes.ITargeted wall, double offset, List<Records4.IDescribable> items, bool flagA = false, bool flagB = false) {
            if (wall == null) return new List<Records4.IDescribable>();
            List<bool> flags = GraphExtensions.CheckPointsOnNode(wall, offset, items, flagA, flagB);
            // Zip pairs each item with the flag at the same position and stops at the shorter
            // list, so items beyond the flag count are dropped. For example, items [a,b,c] with
            // flags [true,false,true] yield [a,c].
            return Enumerable.ToList(Enumerable.Select(Enumerable.Where(Enumerable.Zip(items, flags, (item, flag) => new ElementSpacePair<Records4.IDescribable, bool>(item, flag)
                                       ), pair => pair.InSpace), pair => pair.Element));
        }
        /// <summary>
        /// Discretizes the wall's target into a polyline with the given tolerance and a count of
        /// 100, then hands it with the wall's name to the polyline overload. A null wall returns an
        /// empty list.
        /// </summary>
        public static List<Geometry.Polyline> OffsetOutlines(this Model.Nodes.ITargeted wall, double height, double tolerance = 1e-06) {
            if (wall == null) return new List<Geometry.Polyline>();
            Geometry.Polyline outline = App.Geometry.GeometryExtensions2.DiscretizeDynamic(wall.Target, tolerance, 100);
            return OffsetOutlines(outline, wall.Name, height);
        }
        public static List<Geometry.Polyline> OffsetOutlines(this Geometry.Polyline outline, string name, double height) {
            if (outline == null) return new List<Geometry.Polyline>();
            List<Geometry.Vector3D> corners = outline.Corners;
            var clusters = App.Geometry.GeometryExtensions.CollapseClusters(corners, 1e-06);
            // The corner count must be exactly one more than the cluster count, so 5 corners pass
            // only with 4 clusters. Any other result logs an error and returns an empty list
            // instead of partial geometry.
            if (corners.Count != clusters.Count + 1)
            {
                Diagnostics.Logger.RecordError(Resources.StringTable.aBQ());
                return new List<Geometry.Polyline>();
            }
            List<Geometry.Polyline> result = new List<Geometry.Polyline>();
            // The input outline itself, not a new polyline, becomes the first entry.
            Geometry.Polyline bottom = outline;
            result.Add(bottom);
            List<Geometry.Vector3D> topCorners = new List<Geometry.Vector3D>();
            //top
            foreach (Geometry.Vector3D corner in corners){
                topCorners.Add(new Geometry.Vector3D
                {
                    X = corner.X,
                    Y = corner.Y,
                    Z = corner.Z + height
                });
            }
            Geometry.Polyline top = new Geometry.Polyline{
                Corners = topCorners
            };
            result.Add(top);
            // Builds one side face per consecutive corner pair, so n corners give n - 1 faces and
            // n + 1 polylines in all. For example, 5 corners yield the bottom, the top and 4
            // sides.
            for (int index = 0; index < corners.Count - 1; index++)
            {
                List<Geometry.Vector3D> face = new List<Geometry.Vector3D>();
                // # low
                face.Add(corners[index]);
                face.Add(new Geometry.Vector3D{
                    X = corners[index].X
                    , Y = corners[index].Y
                    , Z = corners[index].Z + height
                });
                // # top
                face.Add(new Geometry.Vector3D{
                    X = corners[index + 1].X
                    , Y = corners[index + 1].Y
                    , Z = corners[index + 1].Z + height
                });
                face.Add(corners[index + 1]);
                // # low
                face.Add(corners[index]);
                Geometry.Polyline side = new Geometry.Polyline{
                    Corners = face
                };
                result.Add(side);
            }
            // The order is fixed, with the bottom at index 0, the top at index 1 and the sides
            // from index 2 on, following the edge order.
            return result;
        }
    }
}
