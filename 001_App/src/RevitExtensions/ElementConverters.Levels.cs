// CreateLevel, for ResolveElement of a level record in ElementConverters.Records.cs, with its closure
// class LevelMatcher (ElementConverters.Closures.cs):
// a level record (name, elevation) becomes the host level of that name, else the one at that
// elevation, else a new level.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Configuration;
using Options;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        public static Level CreateLevel(this ValuedSetting setting, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            var level = ElementExtensions.GetSingleElementByGuid<Level>(cache, document, setting.UniqueId);
            if (level != null) return level;
            var matcher = new LevelMatcher { NameSource = setting, Tolerance = Mapping.ModelExtensions.EnsureRoot(settings) };
            matcher.Elevation = ConvertFromInternal(setting.Amount, SpecTypeId.Length);
            var levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().ToList();
            level = levels.FirstOrDefault(matcher.HasLevelName) ?? levels.FirstOrDefault(matcher.HasElevation);
            if (level == null)
            {
                level = Level.Create(document, matcher.Elevation);
                level.Name = setting.Description;
            }
            PointTransforms.ExchangeParameters(level, setting, matcher.Tolerance);
            PointTransforms.CacheEntity(cache, setting, level);
            return level;
        }
    }
}
