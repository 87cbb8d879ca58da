// A member of ElementConverters for ResolveElement(ReportOptions) in .11, whose comment says it
// shares the family-instance path of
// ComponentNode (CreateFamilyInstance in ElementConverters.Spatial.cs). A ReportOptions is a
// point-placed instance (its categories are lighting fixtures): its type is FindSymbol's (the
// Layout's name), its point the Header and its axes the Window.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Reporting.Options;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// Places a family instance for the record, or returns the instance already created for its
        /// unique id (as the ComponentNode overload does).
        /// </summary>
        public static FamilyInstance CreateFamilyInstance(this ReportOptions source, Document document, Options.ConfigRoot options = null, Dictionary<Guid, List<long>> createdIds = null)
        {
            if (source == null || document == null) return null;
            FamilyInstance instance = ElementExtensions.GetSingleElementByGuid<FamilyInstance>(createdIds, document, source.UniqueId);
            if (instance != null) return instance;
            options = Mapping.ModelExtensions.EnsureRoot(options);
            // Header starts null (ReportOptions): without a point there is nothing to place.
            if (source.Header == null)
            {
                Diagnostics.Logger.Error(string.Format(Resources.StringTable.MissingBodyFormat(), source.UniqueId));
                return null;
            }
            FamilySymbol symbol = ElementExtensions.FindSymbol(source, document, options);
            if (symbol == null)
            {
                FamilyLoaderExtensions.ReportTypeFullName(source);
                return null;
            }
            Element host = ElementExtensions.ResolveElement(source, document, options, true);
            if (host == null) Diagnostics.Logger.Warn(Resources.StringTable.HostNotFoundWarning());
            Transform transform = Transform.Identity;
            if (source.Window != null)
            {
                transform.set_Basis(0, new XYZ(source.Window.AxisX.X, source.Window.AxisX.Y, source.Window.AxisX.Z));
                transform.set_Basis(1, new XYZ(source.Window.AxisY.X, source.Window.AxisY.Y, source.Window.AxisY.Z));
                transform.set_Basis(2, new XYZ(source.Window.AxisZ.X, source.Window.AxisZ.Y, source.Window.AxisZ.Z));
            }
            instance = RevitHelpers2.PlaceFamilyInstance(document, symbol, ToXyz(source.Header), transform, host, options);
            document.Regenerate();
            if (instance == null) return null;
            PointTransforms.ApplyEntityParameters(instance, source, options);
            PointTransforms.MapParameters(instance, source, options);
            PointTransforms.AddToCache(createdIds, source, instance);
            return instance;
        }
    }
}
