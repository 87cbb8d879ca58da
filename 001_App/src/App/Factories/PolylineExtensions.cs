/*
 * Derives a placement frame and a labelled edge table from model objects. ToPolyline turns the
 * target and band stored under a SessionState's Primary.Channel into a Frame2. ToEdgeDictionary
 * maps text labels from StringTable to the segments held in a SettingsSet.
 */
using System;
using System.Collections.Generic;
using Diagnostics;
using App.Geometry;
using Geometry;
using Geometry2;
using App.Parsing;
using Mechanics;
using Frame2 = Mechanics.Frame2;
using Resources;

namespace App.Factories
{
    public static class PolylineExtensions
    {
        public static Frame2 ToPolyline(this SessionState obj)
        {
            if (obj == null)
                return null;
            // Each axis comes from a Cross call with Band: side from UnitZ, x from side, and y
            // from x. y is negated, and both are normalized only afterwards, so y is built from
            // the unnormalized x. A null Primary or Channel is not checked and throws here.
            var side = GeometryExtensions3.Cross(Vector3.UnitZ, obj.Primary.Channel.Band);
            var x = GeometryExtensions3.Cross(obj.Primary.Channel.Band, side);
            var y = GeometryExtensions3.Cross(obj.Primary.Channel.Band, x);
            y = GeometryExtensions2.NegateVector(y);
            y = GeometryExtensions2.Normalize(y);
            x = GeometryExtensions2.Normalize(x);
            // The frame origin is the channel's Target, with y passed before x.
            var frame = GeometryFactory.PlaneFromPoints(obj.Primary.Channel.Target, y, x);
            return frame;
        }

        /// <summary>
        /// Logs a warning and returns null when settings is null. Slot1 is left out; slots 2 to 21
        /// are each read without a per-slot check, so a slot that BuildMappingSet left unfilled is
        /// not skipped.
        /// </summary>
        public static Dictionary<string, LineSegment> ToEdgeDictionary(this SettingsSet settings)
        {
            if (settings == null)
            {
                Logger.Warn(StringTable.SettingsMissingMessage());
                return null;
            }

            // The collection initializer calls Add for each pair, so two labels with equal text
            // would throw; the order of entries here does not affect lookups.
            var result = new Dictionary<string, LineSegment>()
            {
                { StringTable.EdgeLabel06(), settings.Slot6.Sink },
                { StringTable.EdgeLabel07(), settings.Slot7.Sink },
                { StringTable.EdgeLabel08(), settings.Slot8.Sink },
                { StringTable.EdgeLabel12(), settings.Slot12.Sink },
                { StringTable.EdgeLabel13(), settings.Slot13.Sink },
                { StringTable.EdgeLabel14(), settings.Slot14.Sink },
                { StringTable.EdgeLabel15(), settings.Slot15.Sink },
                { StringTable.EdgeLabel02(), settings.Slot2.Sink },
                { StringTable.EdgeLabel03(), settings.Slot3.Sink },
                { StringTable.EdgeLabel04(), settings.Slot4.Sink },
                { StringTable.EdgeLabel05(), settings.Slot5.Sink },
                { StringTable.EdgeLabel09(), settings.Slot9.Sink },
                { StringTable.EdgeLabel10(), settings.Slot10.Sink },
                { StringTable.EdgeLabel11(), settings.Slot11.Sink },
                { StringTable.EdgeLabel16(), settings.Slot16.Sink },
                { StringTable.EdgeLabel18(), settings.Slot18.Sink },
                { StringTable.EdgeLabel17(), settings.Slot17.Sink },
                { StringTable.EdgeLabel19(), settings.Slot19.Sink },
                { StringTable.EdgeLabel20(), settings.Slot20.Sink },
                { StringTable.EdgeLabel21(), settings.Slot21.Sink },
            };
            return result;
        }
    }
}
