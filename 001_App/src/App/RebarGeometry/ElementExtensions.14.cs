using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Settings;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;
using Shared.Codes;
using RevitElementExtensions = RevitExtensions.ElementExtensions;
using ExportOptions = App.Settings.ExportOptions;

namespace App.RebarGeometry
{
    /// These extension methods are used in data structures principally during various collection manipulation steps. 
    /// 
    public static partial class ElementExtensions
    {
        private const BuiltInParameter ReferenceNameParameter = (BuiltInParameter)(-1005112);
        private const BuiltInParameter CropActiveParameter = (BuiltInParameter)(-1005094);
        private const BuiltInParameter ViewPhaseParameter = (BuiltInParameter)(-1012102);








        public static bool IsCropActive(this View view)
        {
            // The crop counts as active if either the view flag or the parameter value is 1. If
            // that parameter is absent, the call throws.
            return view.CropBoxActive || view.get_Parameter(CropActiveParameter).AsInteger() == 1;
        }

        /// <summary>
        /// Finds the view that owns the element.
        /// </summary>
        public static View GetOwnerView(this Element element)
        {
            // An owner id of -1 marks a model element with no owner view.
            if (element?.OwnerViewId == null ||
                RevitElementExtensions.GetIntegerId(element.OwnerViewId) == -1)
            {
                return null;
            }

            return element.Document.GetElement(element.OwnerViewId) as View;
        }

        public static ElementId GetLinkedPhaseId(this Document document, RevitLinkInstance linkInstance, View view)
        {
            Document viewDocument = view.Document;
            ElementId phaseId = view.get_Parameter(ViewPhaseParameter).AsElementId();
            if (!document.IsLinked)
            {
                return phaseId;
            }

            // The phase map goes from the link's phases to the host's phases, so a view phase
            // missing from the map makes the lookup throw rather than return null.
            IDictionary<ElementId, ElementId> phaseMap = ((RevitLinkType)viewDocument.GetElement(linkInstance.GetTypeId())).GetPhaseMap();
            return phaseMap[phaseId];
        }

        /// <summary>
        /// This gets the fillpattern that matches a solid pattern.
        /// </summary>
        public static FillPatternElement FindSolidFillPattern(this Document document)
        {
            foreach (FillPatternElement fillPatternElem in new FilteredElementCollector(document).OfClass(typeof(FillPatternElement)))
            {
                FillPattern pattern = fillPatternElem.GetFillPattern();
                if (pattern.IsSolidFill)
                    return fillPatternElem;
            }

            return null;
        }

        /// <summary>
        /// This checks if the element is a section marker and returns its section view
        /// </summary>
        public static ViewSection GetOwnerSection(this Element element)
        {
            // Only elements in this one category are checked; any other category returns null
            // before the dependents are read.
            if (!(RevitElementExtensions.GetIntegerId(element.Category.Id) == -2000278)) { return null; }

            ICollection<ElementId> depIds = element.GetDependentElements(null);
            foreach (ElementId depId in depIds)
            {
                Element depElem = element.Document.GetElement(depId);
                if (depElem is ViewSection asVSection)
                {
                    return asVSection;
                }
            }

            return null;
        }



        public static List<View> FlattenViews(this List<View> views)
        {
            var result = new List<View>();
            foreach (View view in views)
            {
                if (view is ViewSheet sheet)
                {
                    // Sheets are replaced by the views placed on them, and only one level is
                    // expanded.
                    result.AddRange(FlattenViews(sheet));
                }
                else
                {
                    result.Add(view);
                }
            }
            return result;
        }

        public static List<View> FlattenViews(this ViewSheet sheet)
        {
            Document document = sheet.Document;
            var result = new List<View>();
            foreach (ElementId viewportId in sheet.GetAllViewports())
            {
                var viewport = document.GetElement(viewportId) as Viewport;
                // This throws if an id from GetAllViewports does not resolve to a Viewport.
                var placedView = document.GetElement(viewport.ViewId) as View;
                if (placedView != null)
                {
                    result.Add(placedView);
                }
            }
            return result;
        }

        public static Transform GetViewTransform(this View view)
        {
            if (view is ViewPlan)
            {
                // Plans get only a rotation about Z that lines up the X axis with the view's right
                // direction.
                double angle = XYZ.BasisX.AngleOnPlaneTo(view.RightDirection, XYZ.BasisZ);
                return Transform.CreateRotation(XYZ.BasisZ, angle);
            }

            if (view is ViewSection || view is View3D)
            {
                double angle = XYZ.BasisX.AngleOnPlaneTo(view.RightDirection, XYZ.BasisZ);
                Transform rotation = Transform.CreateRotation(XYZ.BasisZ, angle);
                // The up direction is first rotated back out of the Z rotation, so the tilt about
                // X is measured in the unrotated frame.
                double tiltAngle = XYZ.BasisY.AngleOnPlaneTo(rotation.Inverse.OfVector(view.UpDirection), XYZ.BasisX);
                Transform tilt = Transform.CreateRotation(XYZ.BasisX, tiltAngle);
                return rotation * tilt;
            }

            // Only plan, section and 3D views get a transform; every other view gives null.
            return null;
        }

        public static Dictionary<Document, HashSet<ElementId>> ExportElementMap(this Document document, IExportSettings settings, View view)
        {
            var exportContext = new SingleViewExport(document, null, view);
            var exporter = new CustomExporter(document, exportContext)
            {
                ShouldStopOnError = false,
                IncludeGeometricObjects = false,
                Export2DIncludingAnnotationObjects = true
            };
            exporter.Export(new List<ElementId> { view.Id });
            return exportContext.GetDocumentElementMap();
        }


    }
}
