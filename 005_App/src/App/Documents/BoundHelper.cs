using App.Strings;
using AssemblyHooks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using RevitExtensions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace App.Documents
{
    /// <summary>
    /// Base for element geometry that keeps the element id, the link instance and the documents involved.
    /// </summary>
    public abstract class LinkedElementGeometry : IDocumentRefs
    {
        /// <summary>
        /// Gets the Element id.
        /// </summary>
        public ElementId SourceElementId => sourceElementId;

        /// <summary>
        /// Gets the Link instance id.
        /// </summary>
        public ElementId LinkInstanceId => linkInstanceId;

        /// <summary>
        /// Gets the document that holds the link instance, or the element's document when not linked.
        /// </summary>
        public Document TargetDocument => targetDocument;

        /// <summary>
        /// Gets the document of the element.
        /// </summary>
        public Document SourceDocument => sourceDocument;

        /// <summary>
        /// The default element id.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ElementId sourceElementId = ElementId.InvalidElementId;

        /// <summary>
        /// The default link Element id.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ElementId linkInstanceId = ElementId.InvalidElementId;

        /// <summary>
        /// The target document.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Document targetDocument;

        /// <summary>
        /// The document the element lives in; differs from the target document only for linked
        /// elements.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Document sourceDocument;

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkedElementGeometry"/> class.
        /// </summary>
        /// <param name="element">The <see cref="Element"/>.</param>
        /// <param name="linkInstance">The <see cref="RevitLinkInstance"/>.</param>
        /// <param name="options">The <see cref="IGeometryOptions"/>.</param>
        public LinkedElementGeometry(Element element, RevitLinkInstance? linkInstance = null, IGeometryOptions? options = null)
        {
            // A linked element has no placement in the host without its link instance, so the link
            // transform and target document could not be derived; host elements may omit it.
            if (element.Document.IsLinked && linkInstance == null)
            {
                throw new ArgumentException(StringTable.LinkInstanceRequiredMessage(), StringTable.LinkInstanceParamName());
            }

            sourceElementId = element.Id;
            // InvalidElementId marks a host element, so callers can test LinkInstanceId instead of
            // holding the instance.
            linkInstanceId = linkInstance?.Id ?? ElementId.InvalidElementId;
            // For a linked element this is the host that owns the link instance, not the link
            // document itself; for a host element both documents are the same.
            targetDocument = linkInstance?.Document ?? element.Document;
            sourceDocument = element.Document;
        }
    }

    /// <summary>
    /// Solid geometry and bounding box of an element.
    /// </summary>
    public class ElementSolidGeometry : LinkedElementGeometry
    {
        /// <summary>
        /// Identity for host elements, so the same transform step serves both cases without a
        /// branch.
        /// </summary>
        private Transform? transform;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BoundingBoxXYZ?      boundingBox;

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<Solid>? solids;

        /// <summary>
        /// Gets the <see cref="Solid"/>.
        /// </summary>
        public List<Solid>? Solids => solids;

        /// <summary>
        /// Gets the <see cref="BoundingBoxXYZ"/>.
        /// </summary>
        public BoundingBoxXYZ? BoundingBox => boundingBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementSolidGeometry"/> class.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="linkInstance">The link instance.</param>
        /// <param name="options">The options.</param>
        /// <exception cref="ArgumentNullException">
        /// element - is <see langword="null"/>.
        /// </exception>
        public ElementSolidGeometry(Element element, RevitLinkInstance? linkInstance = null, IGeometryOptions? options = null)
            : base(element, linkInstance, options)
        {
            // This check runs after the base constructor has already read element.Document, so a
            // null element fails there first.
            if (element is null)
            {
                throw new ArgumentNullException(StringTable.ElementParamName());
            }

            // Total transform places link coordinates in the host; a host element uses identity.
            transform = linkInstance?.GetTotalTransform() ?? Transform.Identity;

            // Getting solids
            var foundSolids = options is GeometryOptions geometryOptions && geometryOptions.SolidProvider != null
                ? geometryOptions.SolidProvider(element)
                : BuildSolids(element);

            // Union the solids and take into account the link transform
            var unitedSolids = foundSolids == null ? null : ElementExtensions.UnionSolids(foundSolids);

            // Solids are kept in host coordinates so linked and host geometry can be compared
            // directly; null stays null when no solids were found.
            solids = unitedSolids?.Select(TransformSolid).ToList();

            // Bound box
            boundingBox = ComputeBoundingBox();
        }

        /// <summary>
        /// Builds the element bound solids.
        /// The order is as follows:
        /// 1. Get the solids with the default options.
        /// 2. Get the solids with <see cref="ViewDetailLevel.Fine"/>.
        /// 3. Get the solids with <see cref="ViewDetailLevel.Fine"/> and <see cref="Options.IncludeNonVisibleObjects"/> set to <c>true</c>.
        /// 4. For rooms and spaces, get the solids of the closed shell.
        /// 5. For rooms and spaces, calculate the geometry with <see cref="SpatialElementGeometryCalculator"/>.
        /// </summary>
        /// <param name="element">The <see cref="Element"/>.</param>
        /// <returns>A list with solids.</returns>
        private List<Solid>? BuildSolids(Element element)
        {
            // Replaced in every branch below; only the final volume filter decides what is
            // returned.
            var b = new List<Solid>();

            // Special case for a category whose geometry is replaced
            // by a solid built from the bounding box.
            if (element.Category?.Id.ToLongId() == -2006000L)
            {
                // For this category the element's own geometry is not used at all, and none of the
                // later fallbacks run.
                b = [ElementBuilders.CreateBoundingBoxSolid(element, null)];
            }
            else
            {
                var visibleOption = new Options();
                // Each fallback below runs only while no solid exceeds the 1e-6 volume threshold,
                // so empty or zero-volume results move on to a richer option set.
                b = element.GetSolids(visibleOption, null)!;

                // Second try: Get the bound solids from the option with fine detail level and visible objects
                if (!b.Any(_ => _.Volume > 1e-6))
                {
                    // Fine detail can expose solids that the default detail level leaves out.
                    b = element.GetSolids(new Options() {DetailLevel = ViewDetailLevel.Fine}, null)!;
                }

                // Third try: Get the bound solids from the option with fine detail level and non visible objects
                if (!b.Any(_ => _.Volume > 1e-6))
                {
                    // Hidden objects are included last because they can add geometry that is not
                    // shown in views.
                    b = element.GetSolids(
                                         new Options()
                                             {DetailLevel = ViewDetailLevel.Fine, IncludeNonVisibleObjects = true}, null)!;
                }

                // Fourth try: for rooms and spaces, attempt to get closed shell solids
                if (!b.Any(_ => _.Volume > 1e-6) && element is SpatialElement se)
                {
                    // Rooms and spaces often carry no solid in their element geometry; their
                    // closed shell can supply one.
                    if (element is Autodesk.Revit.DB.Architecture.Room room && room.ClosedShell != null)
                    {
                        try
                        {
                            // A failure here keeps the earlier result so the calculator step can
                            // still try.
                            b = room.ClosedShell.GetGeometryObjects(null, null)!.Where(_ => _ is Solid).Cast<Solid>().ToList();
                        }
                        catch
                        {
                            // ignore and fallback
                        }
                    }
                    else if (element is Autodesk.Revit.DB.Mechanical.Space space && space.ClosedShell != null)
                    {
                        try
                        {
                            b = space.ClosedShell.GetGeometryObjects(null, null)!.Where(_ => _ is Solid).Cast<Solid>().ToList();
                        }
                        catch
                        {
                            // ignore and fallback
                        }
                    }

                    // Fifth try: robust compute volume using SpatialElementGeometryCalculator
                    if (!b.Any(_ => _.Volume > 1e-6))
                    {
                        try
                        {
                            // Last resort: the calculator builds the volume from bounding
                            // elements, and any failure keeps the earlier result.
                            var calculator = new SpatialElementGeometryCalculator(se.Document);
                            var results = calculator.CalculateSpatialElementGeometry(se);
                            var geom = results.GetGeometry();
                            // A zero or near-zero volume is rejected here, matching the threshold
                            // used by every other step.
                            if (geom != null && geom.Volume > 1e-6)
                            {
                                b = [geom];
                            }
                        }
                        catch
                        {
                            // ignore and continue
                        }
                    }
                }
            }

            // Zero-volume and degenerate solids are dropped, so an element with no usable geometry
            // yields an empty list rather than null.
            return b.Where(_ => _.Volume > 1e-6).ToList();
        }

        /// <summary>
        /// Gets the bounding box xyz.
        /// </summary>
        /// <returns>
        /// A <see cref="BoundingBoxXYZ"/>.
        /// </returns>
        /// <remarks>
        /// Without solids, the bound box of a linked element is transformed by the link transform.
        /// </remarks>
        private BoundingBoxXYZ? ComputeBoundingBox()
        {
            // Fetch bbox from solids if any
            var bboxFromSolids = Solids?.GetBoundingBox(null);

            // Fallback: if no solids, try get element bbox from the element's document
            var result = bboxFromSolids;
            // Only without solids is the element's own box used; a box from solids is already in
            // host coordinates.
            if (result == null)
            {
                // Take the bbox from the element's own document and apply the link transform
                var bboxFromOwnerDoc = SourceDocument.GetElement(SourceElementId)?.get_BoundingBox(null);
                // With an identity transform the owner box is used as it is.
                if (bboxFromOwnerDoc != null)
                {
                    // Linked boxes are moved into host coordinates to match the transformed
                    // solids.
                    result = transform is not null && transform.IsIdentity == false ? bboxFromOwnerDoc.TransformBoundingBox(transform) : bboxFromOwnerDoc;
                }
            }

            return result;
        }

        /// <summary>
        /// Transforms the solid by the link transform.
        /// </summary>
        /// <param name="solid">The <see cref="Solid"/>.</param>
        /// <returns>A solid.</returns>
        private Solid TransformSolid(Solid solid) => SolidUtils.CreateTransformed(solid, transform!);
    }

    /// <summary>
    /// Cache of element geometry by document title and element id.
    /// </summary>
    /// <typeparam name="TGeometry">The geometry type.</typeparam>
    public class GeometryCache<TGeometry> where TGeometry: IDocumentRefs
    {
        /// <summary>
        /// Cache for the current document.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GeometryCache<TGeometry> current = null!;

        /// <summary>
        /// The host document whose link instances are collected at construction.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Document document;

        /// <summary>
        /// Keyed by document title: the host maps to null, each loaded link to its instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<string, RevitLinkInstance?> linkInstances;

        /// <summary>
        /// Outer key is document title, inner key the element id as long; two documents with the
        /// same title share one inner map.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, Dictionary<long, TGeometry>> cacheByTitle;

        /// <summary>
        /// Gets the instance of the <see cref="GeometryCache{TGeometry}" /> class.
        /// </summary>
        /// <value>
        /// The current <see cref="GeometryCache{TGeometry}"/>.
        /// </value>
        public static GeometryCache<TGeometry> Current
        {
            // Null until Initialize runs; each Initialize replaces the whole cache, so entries
            // never carry over between documents.
            get => GeometryCache<TGeometry>.current;
            private set => GeometryCache<TGeometry>.current = value;
        }

        /// <summary>
        /// Gets or sets the cache keyed by document title and element id.
        /// </summary>
        public Dictionary<string, Dictionary<long, TGeometry>> CacheByTitle
        {
            get => cacheByTitle;
            set => cacheByTitle = value;
        }

        /// <summary>
        /// Gets the document.
        /// </summary>
        public Document Document => document;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeometryCache{TGeometry}"/> class.
        /// </summary>
        /// <param name="document">The <see cref="Autodesk.Revit.DB.Document"/>.</param>
        public GeometryCache(Document document)
        {
            linkInstances = new Dictionary<string, RevitLinkInstance?>();
            cacheByTitle = new Dictionary<string, Dictionary<long, TGeometry>>();

            if (document == null)
            {
                throw new ArgumentNullException(StringTable.DocumentParamName());
            }

            this.document = document;

            // Link instances are gathered once here; links loaded later are not seen until the
            // cache is rebuilt.
            CollectLinkInstances(document);
        }

        /// <summary>
        /// Adds the specified element.
        /// </summary>
        /// <param name="element">The <see cref="Element"/>.</param>
        /// <param name="options">The <see cref="IGeometryOptions"/>.</param>
        /// <exception cref="ArgumentNullException">element.</exception>
        public void Register(Element element, IGeometryOptions? options = null)
        {
            if (element == null)
            {
                throw new ArgumentNullException(StringTable.ElementParamName());
            }

            // Linked elements are keyed by their own document's title, matching the keys used for
            // link instances.
            var title = element.Document.Title;
            if (!CacheByTitle.ContainsKey(title))
            {
                CacheByTitle[title] = new Dictionary<long, TGeometry>();
            }

            var id = element.Id.ToLongId();
            // The first registration wins; later calls with different options do not rebuild an
            // existing entry.
            if (!CacheByTitle[title].ContainsKey(id))
            {
                // Throws for a document that is neither the host nor a loaded link of it.
                var linkInstance = FindLinkInstance(element.Document.Title);
                // TGeometry must have a constructor taking (Element, RevitLinkInstance?,
                // IGeometryOptions?), otherwise Activator throws at run time.
                var geometry = (TGeometry) Activator.CreateInstance(typeof(TGeometry), element, linkInstance, options)!;
                CacheByTitle[title][id] = geometry;
            }
        }

        /// <summary>
        /// Adds a collection of elements to the cache.
        /// </summary>
        /// <param name="elements">The collection of elements to add.</param>
        /// <param name="options">The <see cref="IGeometryOptions"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// elements - is <see langword="null"/>.
        /// </exception>
        public void RegisterAll(IEnumerable<Element> elements, IGeometryOptions? options = null)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(StringTable.ElementsParamName());
            }

            foreach (var element in elements)
            {
                // Elements already cached are skipped one by one; a null element inside the
                // sequence throws partway through.
                Register(element, options);
            }
        }

        /// <summary>
        /// Initializes the cache for the current document.
        /// </summary>
        /// <param name="document">The <see cref="Autodesk.Revit.DB.Document"/>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="document"/>.</exception>
        public static void Initialize(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(StringTable.DocumentParamName());
            }

            GeometryCache<TGeometry>.Current = new GeometryCache<TGeometry>(document);
        }

        /// <summary>
        /// Gets the cached geometry for the given element.
        /// </summary>
        /// <param name="element">The <see cref="Element"/>.</param>
        /// <returns>The cached geometry.</returns>
        public TGeometry Get(Element element)
        {
            var title = element.Document.Title;
            var id = element.Id.ToLongId();

            if (CacheByTitle.ContainsKey(title) && CacheByTitle[title].ContainsKey(id))
            {
                return CacheByTitle[title][id];
            }

            Logger.Write(
                                  StringTable.ElementNotCachedPrefix()
                                  + element.Id
                                  + StringTable.InDocumentText()
                                  + element.Document.Title
                                  + StringTable.AddingToCacheText());

            // add to cache if not already there
            Register(element);
            return CacheByTitle[title][id];
        }

        /// <summary>
        /// Gets the link instance.
        /// </summary>
        /// <param name="title">The title of the document.</param>
        /// <returns>A <see cref="RevitLinkInstance"/>.</returns>
        public RevitLinkInstance? FindLinkInstance(string title)
        {
            // Element.Document.Title is the only lookup key, so a link document whose title was
            // not collected is treated as unknown.
            if (linkInstances?.ContainsKey(title) ?? false)
            {
                return linkInstances[title];
            }

            throw new InvalidOperationException(StringTable.LinkInstanceNotFoundPrefix() + title + StringTable.LinkInstanceNotFoundSuffix());
        }

        private void CollectLinkInstances(Document document)
        {
            // this is host
            linkInstances[document.Title] = null;

            var instances = new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance))
                .Cast<RevitLinkInstance>();

            foreach (var instance in instances)
            {
                var linkDocument = instance.GetLinkDocument();
                // Unloaded links have no document and are left out, so their elements cannot be
                // registered.
                if (linkDocument != null)
                {
                    // Several instances of the same link share one title; the last one enumerated
                    // wins, so all elements of that link use its transform.
                    linkInstances[linkDocument.Title] = instance;
                }
            }
        }
    }

    /// <summary>
    /// Options for creating element geometry with a custom solid factory.
    /// </summary>
    public class CustomSolidProvider : GeometryOptions, IGeometryOptions
    {
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Func<Element, List<Solid>?>? solidFactory;

        /// <summary>
        /// Required by <see cref="IGeometryOptions"/>.
        /// </summary>
        public Func<Element, List<Solid>?>? SolidFactory { get => solidFactory; set => solidFactory = value; }
    }
}
