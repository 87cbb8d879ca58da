// A cable tray for ElementConverters.Resolve (ResolveElement of a SimplePipe record, "pipes of this record
// type are built as cable trays"), in the manner of its siblings CreateDuct and CreatePipe; the tray type
// comes from GetOrCreateCableTrayType, which no other member calls.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Diagnostics;
using Mapping;
using Options;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// Converts a simple pipe into a cable tray between its end nodes, on the level at or below
        /// its lower end. The tray already mapped to the pipe's UniqueId is returned if there is one;
        /// null on null input or when no tray type or level is found.
        /// </summary>
        public static CableTray CreateCableTray(this Core.Models.SimplePipe pipe, Document document, ConfigRoot config = null, Dictionary<Guid, List<long>> elementMap = null)
        {
            if (document == null || pipe == null) return null;
            CableTray tray = ElementExtensions.GetSingleElementByGuid<CableTray>(elementMap, document, pipe.UniqueId);
            if (tray != null) return tray;
            config = ModelExtensions.EnsureRoot(config);
            CableTrayType trayType = pipe.Section.GetOrCreateCableTrayType(document, new List<BuiltInCategory>() { BuiltInCategory.OST_CableTray }, config, elementMap);
            if (trayType == null)
            {
                Logger.Error(nameof(CreateCableTray));
                return null;
            }
            XYZ start = ToXyz(pipe.StartNode); XYZ end = ToXyz(pipe.EndNode);
            Level level = ElementExtensions.FindLevelAtOrBelow(document, Math.Min(start.Z, end.Z), config, true);
            if (level == null)
                return null;
            tray = CableTray.Create(document, trayType.Id, start, end, level.Id);
            PointTransforms.ApplyModelData(tray, pipe, config);
            PointTransforms.SetParameter(tray, BuiltInParameter.RBS_OFFSET_PARAM, pipe.Elevation, true);
            PointTransforms.RegisterMapping(elementMap, pipe, tray);
            return tray;
        }
    }
}
