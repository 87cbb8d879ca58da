// CreateDocumentElement, for ResolveElement of a Document2 record in ElementConverters.Records.cs: the
// record a room's or space's boundary is read into
// (GetSpatialBoundariesFromCalculator: name, outline, centre point) made back into a host room at
// its centre, on the level at or below it.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using App.Models4;
using Options;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        public static Room CreateDocumentElement(this Document2 model, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            var room = ElementExtensions.GetSingleElementByGuid<Room>(cache, document, model.UniqueId);
            if (room != null) return room;
            settings = Mapping.ModelExtensions.EnsureRoot(settings);
            var centre = ToXyz(model.Metadata);
            var level = ElementExtensions.FindLevelAtOrBelow(document, centre.Z, settings, true);
            if (level != null)
            {
                room = document.Create.NewRoom(level, new UV(centre.X, centre.Y));
                room.Name = model.Description;
            }
            FamilyLoaderExtensions.ReportMissingElement(room, model);
            if (room == null) return null;
            PointTransforms.ExchangeParameters(room, model, settings);
            PointTransforms.CacheEntity(cache, model, room);
            return room;
        }
    }
}
