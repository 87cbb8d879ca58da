// ToGridEntity and ToLevelEntity: they build settings records of App.Configuration through
// Geometry.Sections.SectionFactory.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Configuration;
using App.Geometry;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Options;
using Resources;
using Mapping;


namespace RevitExtensions {
    public static partial class ElementConverters {

        public static SettingEntry ToGridEntity (this MultiSegmentGrid grid, ConfigRoot root = null, Dictionary<string, List<IEntity>> cache = null) {
            root = ModelExtensions.EnsureRoot (root);
            // A cached entry keyed by the element id is returned as is, so repeated calls within
            // one conversion share one entity and the parameters are applied only once.
            var cached = ElementExtensions.GetSingleElementByKey <SettingEntry> (cache, grid.Id);
            if (cached != null) return cached;
            var grids = grid.GetGridIds ().Select (id => grid.Document.GetElement (id) as Grid).ToList ();
            if (grids.Count == 0) return null;
            // A multi-segment grid with a single member is converted as that plain grid, so it
            // gets the plain grid's cached entry rather than one keyed by the multi-segment id.
            if (grids.Count == 1) return ToGridEntity (grids [0], root, cache);

            // Each grid segment becomes curve data and segments whose ends lie within 1e-6 are
            // joined; anything other than exactly one merged chain means the segments do not form
            // a single path, so the grid is logged and skipped.
            var chains = GeometryExtensions.MergeCloseChains (grids.Select (g => ToCurveData (g.Curve)).ToList (), 1e-6);
            if (chains.Count != 1) {
                Logger.Log (string.Format (StringTable.GridProcessingFailed (), grid.Id));
                return null;
            }
            var entity = SectionFactory.CreateLabel (chains [0], StringTable.Text010 ());
            entity.Description = grid.Name;
            PointTransforms.CopyElementInfo (entity, grid);
            PointTransforms.ApplyParameters (entity, grid, root.Templates);
            PointTransforms.ApplyTypeParameters (entity, grid, root.Templates);

            // Only entities that converted successfully are cached; a null result is not stored,
            // so a failing element is retried on the next call.
            PointTransforms.AddToCache (cache, grid.Id, entity);
            return entity;
        }

        public static ValuedSetting ToLevelEntity (this Level level, ConfigRoot root = null, Dictionary<string, List<IEntity>> cache = null) {
            root = ModelExtensions.EnsureRoot (root);
            var cached = ElementExtensions.GetSingleElementByKey <ValuedSetting> (cache, level.Id);
            if (cached != null) return cached;
            var entity = SectionFactory.CreateDimension (ConvertToInternal (level.ProjectElevation, SpecTypeId.Length));
            entity.Description = level.Name;
            PointTransforms.CopyElementInfo (entity, level);
            PointTransforms.ApplyParameters (entity, level, root.Templates);
            PointTransforms.ApplyTypeParameters (entity, level, root.Templates);

            PointTransforms.AddToCache (cache, level.Id, entity);
            return entity;
        }

    }
}
