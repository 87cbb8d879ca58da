// Stand-in for the host's views (Autodesk.Revit.DB): view kinds, scale and directions.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Imitates the host's view classes: views keep kind, scale, directions, category and element
    /// overrides, hidden categories, filters and the temporary view properties template in plain
    /// properties and dictionaries, and static Create methods add plans, 3D views and work planes
    /// to the document.
    /// </summary>
    public enum ViewType
    {
        Undefined = 0, FloorPlan = 1, EngineeringPlan = 115, AreaPlan = 116, CeilingPlan = 2, Elevation = 3, Section = 117,
        Detail = 118, ThreeD = 4, Schedule = 5, DraftingView = 10, Legend = 11, Report = 8, ProjectBrowser = 7, SystemBrowser = 12,
        CostReport = 13, LoadsReport = 14, PresureLossReport = 15, PanelSchedule = 16, ColumnSchedule = 122, Walkthrough = 124,
        Rendering = 125, DrawingSheet = 6, Internal = 214, SystemsAnalysisReport = 127
    }

    public enum ViewFamily { Invalid = 0, ThreeDimensional, Walkthrough, ImageView, Schedule, CostReport, Sheet, Drafting, Legend, FloorPlan, CeilingPlan, AreaPlan, Elevation, Section, Detail, StructuralPlan }

    public enum ViewDiscipline { Architectural = 1, Structural = 2, Mechanical = 4, Electrical = 8, Plumbing = 16, Coordination = 4095 }

    public partial class View : Element
    {
        public View(Document document) : base(document) { }
        public ViewType ViewType { get; set; } = ViewType.FloorPlan;
        public int Scale { get; set; } = 100;
        public bool IsTemplate { get; set; }
        public bool CanBePrinted => !IsTemplate;
        public ViewDiscipline Discipline { get; set; } = ViewDiscipline.Coordination;
        public XYZ ViewDirection { get; set; } = XYZ.BasisZ;
        public XYZ RightDirection { get; set; } = XYZ.BasisX;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        public XYZ Origin { get; set; } = XYZ.Zero;
        public Level GenLevel { get; set; }
        public SketchPlane SketchPlane { get; set; }
        public BoundingBoxXYZ CropBox { get; set; }
        public bool CropBoxActive { get; set; }
        public bool AreAnnotationCategoriesHidden { get; set; }
        public bool ArePointCloudsHidden { get; set; }
        public bool AreImportCategoriesHidden { get; set; }
        public bool AreCoordinationModelHandlesHidden { get; set; }
        public bool AreAnalyticalModelCategoriesHidden { get; set; }
        /// <summary>Whether the category can be hidden in this view (any category of the stand-in can).</summary>
        public bool CanCategoryBeHidden(ElementId categoryId) => categoryId != null && categoryId != ElementId.InvalidElementId;
        private readonly Dictionary<ElementId, OverrideGraphicSettings> categoryOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        public OverrideGraphicSettings GetCategoryOverrides(ElementId categoryId) => categoryOverrides.TryGetValue(categoryId, out var s) ? s : new OverrideGraphicSettings();
        public void SetCategoryOverrides(ElementId categoryId, OverrideGraphicSettings settings) => categoryOverrides[categoryId] = settings;
        private readonly HashSet<ElementId> hiddenCategories = new HashSet<ElementId>();
        public bool GetCategoryHidden(ElementId categoryId) => hiddenCategories.Contains(categoryId);
        public void SetCategoryHidden(ElementId categoryId, bool hide) { if (hide) hiddenCategories.Add(categoryId); else hiddenCategories.Remove(categoryId); }
        public string Title => Name;
        /// <summary>The primary view of a dependent view; invalid for other views.</summary>
        public ElementId PrimaryViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId GetPrimaryViewId() => PrimaryViewId;
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public bool CropBoxVisible { get; set; }
        /// <summary>Graphic overrides of elements in this view (stubs/Revit/DB/Graphics.cs).</summary>
        private readonly System.Collections.Generic.Dictionary<long, OverrideGraphicSettings> overrides = new System.Collections.Generic.Dictionary<long, OverrideGraphicSettings>();
        public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings settings) => overrides[elementId.Value] = settings;
        public OverrideGraphicSettings GetElementOverrides(ElementId elementId) => overrides.TryGetValue(elementId.Value, out var s) ? s : new OverrideGraphicSettings();
    }

    public partial class ViewPlan : View
    {
        public ViewPlan(Document document) : base(document) { ViewType = ViewType.FloorPlan; }
        /// <summary>A plan view of a level, of the given view family type.</summary>
        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            if (!(document.GetElement(levelId) is Level level)) throw new Autodesk.Revit.Exceptions.ArgumentException("The level does not exist.");
            var view = new ViewPlan(document) { Name = level.Name, LevelId = levelId };
            // The view family type id is stored without any check, unlike Revit, which throws when
            // it is not a plan view family type.
            view.TypeId = viewFamilyTypeId;
            return document.AddElement(view);
        }
    }

    public partial class ViewSection : View
    {
        public ViewSection(Document document) : base(document) { ViewType = ViewType.Section; }
    }

    public partial class View3D : View
    {
        public View3D(Document document) : base(document) { ViewType = ViewType.ThreeD; }
        public bool IsPerspective { get; set; }
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            var view = new View3D(document);
            // The view family type id is stored without any check, unlike Revit, which throws when
            // it is not a 3D view family type.
            view.TypeId = viewFamilyTypeId;
            return document.AddElement(view);
        }
    }

    /// <summary>A work plane of the document.</summary>
    public class SketchPlane : Element
    {
        public SketchPlane(Document document) : base(document) { }
        public Plane GetPlane() => plane;
        private Plane plane;

        public static SketchPlane Create(Document document, Plane plane) => document.AddElement(new SketchPlane(document) { plane = plane });
        /// <summary>The work plane of a level (horizontal at its elevation) or of a reference plane.</summary>
        public static SketchPlane Create(Document document, ElementId elementId)
        {
            var element = document.GetElement(elementId);
            var plane = element is Level level ? Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, level.Elevation)) : (element as ReferencePlane)?.GetPlane();
            if (plane == null) throw new Autodesk.Revit.Exceptions.ArgumentException("The element has no plane.");
            return Create(document, plane);
        }
    }

    /// <summary>The project information of a document.</summary>
    public partial class ProjectInfo : Element
    {
        public ProjectInfo(Document document) : base(document) { }
        public string Number { get; set; } = string.Empty;
    }

    /// <summary>A window rectangle in screen pixels.</summary>
    public class Rectangle
    {
        public Rectangle(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}

namespace Autodesk.Revit.DB
{
    public enum TemporaryViewMode { RevealHiddenElements = 0, TemporaryHideIsolate, WorksharingDisplay, RevealConstraints, TemporaryViewProperties }

    /// <summary>Stand-in view filters (each with its overrides and an enabled flag) and the temporary view properties mode.</summary>
    public partial class View
    {
        private readonly Dictionary<ElementId, OverrideGraphicSettings> filterOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        private readonly Dictionary<ElementId, bool> filterEnabled = new Dictionary<ElementId, bool>();
        public void AddFilter(ElementId filterId) { if (!filterOverrides.ContainsKey(filterId)) { filterOverrides[filterId] = new OverrideGraphicSettings(); filterEnabled[filterId] = true; } }
        public ICollection<ElementId> GetFilters() => new List<ElementId>(filterOverrides.Keys);
        public bool GetIsFilterEnabled(ElementId filterId) => filterEnabled.TryGetValue(filterId, out var enabled) && enabled;
        public void SetIsFilterEnabled(ElementId filterId, bool enabled) { AddFilter(filterId); filterEnabled[filterId] = enabled; }
        public OverrideGraphicSettings GetFilterOverrides(ElementId filterId) => filterOverrides.TryGetValue(filterId, out var s) ? s : new OverrideGraphicSettings();
        public void SetFilterOverrides(ElementId filterId, OverrideGraphicSettings settings) { AddFilter(filterId); filterOverrides[filterId] = settings; }
        public bool IsCategoryOverridable(ElementId categoryId) => CanCategoryBeHidden(categoryId);
        /// <summary>The template whose properties the view shows for now; invalid when the mode is off.</summary>
        public ElementId TemporaryViewPropertiesId { get; private set; } = ElementId.InvalidElementId;
        public bool IsTemporaryViewPropertiesModeEnabled() => TemporaryViewPropertiesId != ElementId.InvalidElementId;
        public bool EnableTemporaryViewPropertiesMode(ElementId templateId) { TemporaryViewPropertiesId = templateId; return true; }
        /// <summary>
        /// Only the temporary view properties mode is switched off here, and true is returned for
        /// every mode, whereas Revit turns off whichever temporary mode it is given.
        /// </summary>
        public bool DisableTemporaryViewMode(TemporaryViewMode mode) { if (mode == TemporaryViewMode.TemporaryViewProperties) TemporaryViewPropertiesId = ElementId.InvalidElementId; return true; }
    }

    public partial class Category
    {
        /// <summary>Whether the category's visibility can be set in the view.</summary>
        public bool get_AllowsVisibilityControl(View view) => view.CanCategoryBeHidden(Id);
    }
}
