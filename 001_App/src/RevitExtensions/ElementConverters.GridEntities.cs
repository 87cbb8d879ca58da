// ToGridEntity of a plain grid, for ToGridEntity of a multi-segment grid with one segment
// (ElementConverters.Entities.cs): the grid's curve as the
// entry's target, converted like the segments of a multi-segment grid.
using System.Collections.Generic;
using Autodesk.Revit.DB;
using App.Configuration;
using App.Contracts3;
using Geometry.Sections;
using Options;
using Resources;
using Mapping;

namespace RevitExtensions {
    public static partial class ElementConverters {

        public static SettingEntry ToGridEntity (this Grid grid, ConfigRoot root = null, Dictionary<string, List<IEntity>> cache = null) {
            root = ModelExtensions.EnsureRoot (root);
            var cached = ElementExtensions.GetSingleElementByKey <SettingEntry> (cache, grid.Id);
            if (cached != null) return cached;
            var entity = SectionFactory.CreateLabel (ToCurveData (grid.Curve), StringTable.Text010 ());
            entity.Description = grid.Name;
            PointTransforms.CopyElementInfo (entity, grid);
            PointTransforms.ApplyParameters (entity, grid, root.Templates);
            PointTransforms.ApplyTypeParameters (entity, grid, root.Templates);
            PointTransforms.AddToCache (cache, grid.Id, entity);
            return entity;
        }
    }
}
