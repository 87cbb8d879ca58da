/*
 * Creates the small data objects that carry names, origin-direction pairs and profiles.
 * CreateKwWithPair wraps the point and direction from CreateLbPair in a FilterPair. CreateShape
 * stores them that way, and ComputeFrame later reads them back as Summary and Metadata.
 * BuildOyFromDictionary turns a map of numbered points into a profile of line segments, which
 * ToPointDictionary can then flatten by name.
 */
namespace Mapping
{
    public static class ModelFactory
    {
        public static Configuration3.ConfigOptions CreateNamedPair(string name, string prefix)
        {
            return new Configuration3.ConfigOptions() { Name = name, Prefix = prefix };
        }

        public static App.Data.FilterSlot CreateKv()
        {
            return new App.Data.FilterSlot();
        }

        /// <summary>
        /// Only Details is set. The origin goes in Details.Summary and the direction in
        /// Details.Metadata.
        /// </summary>
        public static App.Data.FilterPair CreateKwWithPair(Geometry.Point2 point, Geometry.Vector3 direction)
        {
            return new App.Data.FilterPair() { Details = CreateLbPair(point, direction) };
        }

        public static Configuration3.ItemList CreateOyFromName(string name)
        {
            return new Configuration3.ItemList() { Name = name };
        }

        /// <summary>
        /// ComputeFrame uses Summary as the frame origin and Metadata as the direction from which
        /// it builds the axes.
        /// </summary>
        public static App.Data.ReportGroup CreateLbPair(Geometry.Point2 point, Geometry.Vector3 direction)
        {
            return new App.Data.ReportGroup() { Summary = point, Metadata = direction };
        }

        /// <summary>
        /// The points form a tree rooted at Value0. Value0 joins Value1, and from Value1 run the
        /// chains 2-5-13-7-11, 3-6-14-8-12 and 16-17-19-21-23, plus a branch 16-18-20-22-24. Each
        /// segment joins two of these keys. A null dictionary throws at the first ContainsKey.
        /// </summary>
        public static Configuration3.ProfileSet BuildOyFromDictionary(System.Collections.Generic.Dictionary<Configuration3.TextAlign, Geometry.Point2> points)
        {
            // Any part not assigned below keeps whatever value ProfileSet gives it itself.
            Configuration3.ProfileSet profile = new Configuration3.ProfileSet();
            // Header is the only part built from a single point, and it is stored as Primary
            // rather than as a segment.
            if (points.ContainsKey(Configuration3.TextAlign.Value0)) profile.Header = new App.Data.FilterPair() { Primary = points[Configuration3.TextAlign.Value0] };
            // Each part is built only when both of its end points are present, so a missing key
            // drops just the segments that touch it. For example, without Value13, Footer and
            // Marker are skipped, but Padding from Value7 to Value11 is still built.
            if (points.ContainsKey(Configuration3.TextAlign.Value13) && points.ContainsKey(Configuration3.TextAlign.Value7)) profile.Footer = new App.Data.SourceBundle() { Destination = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value13], End = points[Configuration3.TextAlign.Value7] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value14) && points.ContainsKey(Configuration3.TextAlign.Value8)) profile.Margins = new App.Data.ScopedFilter() { Secondary = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value14], End = points[Configuration3.TextAlign.Value8] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value7) && points.ContainsKey(Configuration3.TextAlign.Value11)) profile.Padding = new App.Data.LabelBundle() { Caption = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value7], End = points[Configuration3.TextAlign.Value11] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value8) && points.ContainsKey(Configuration3.TextAlign.Value12)) profile.Borders = new App.Data.SelectionBundle() { Secondary = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value8], End = points[Configuration3.TextAlign.Value12] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value0) && points.ContainsKey(Configuration3.TextAlign.Value1)) profile.Shadow = new App.Data.QueuedSlot() { Queued = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value0], End = points[Configuration3.TextAlign.Value1] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value1) && points.ContainsKey(Configuration3.TextAlign.Value2)) profile.Highlight = new App.Data.BeaconSlot() { Beacon = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value1], End = points[Configuration3.TextAlign.Value2] } };
            // The keys are checked in the order Value3, Value1, but the segment still starts at
            // Value1. Value1 is the shared hub that Highlight and Legend also start from.
            if (points.ContainsKey(Configuration3.TextAlign.Value3) && points.ContainsKey(Configuration3.TextAlign.Value1)) profile.Tooltip = new App.Data.DraftSlot() { Draft = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value1], End = points[Configuration3.TextAlign.Value3] } };
            // Legend links the hub to Value16, which is the start point of both Axis and Grid.
            if (points.ContainsKey(Configuration3.TextAlign.Value1) && points.ContainsKey(Configuration3.TextAlign.Value16)) profile.Legend = new App.Data.TagSlot() { Tag = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value1], End = points[Configuration3.TextAlign.Value16] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value16) && points.ContainsKey(Configuration3.TextAlign.Value17)) profile.Axis = new App.Data.AnchorSlot() { Anchor = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value16], End = points[Configuration3.TextAlign.Value17] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value16) && points.ContainsKey(Configuration3.TextAlign.Value18)) profile.Grid = new App.Data.TertiarySlot() { Tertiary = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value16], End = points[Configuration3.TextAlign.Value18] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value2) && points.ContainsKey(Configuration3.TextAlign.Value5)) profile.Scale = new App.Data.BadgeSlot() { Badge = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value2], End = points[Configuration3.TextAlign.Value5] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value3) && points.ContainsKey(Configuration3.TextAlign.Value6)) profile.Label = new App.Data.FallbackSlot() { Fallback = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value3], End = points[Configuration3.TextAlign.Value6] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value5) && points.ContainsKey(Configuration3.TextAlign.Value13)) profile.Marker = new App.Data.MarkerSlot() { Marker = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value5], End = points[Configuration3.TextAlign.Value13] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value6) && points.ContainsKey(Configuration3.TextAlign.Value14)) profile.Series = new App.Data.ArchiveSlot() { Archive = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value6], End = points[Configuration3.TextAlign.Value14] } };
            // Background, Ruler and Margin2 continue the chain that begins with Axis, and
            // Foreground, Theme and Layout continue the chain that begins with Grid.
            if (points.ContainsKey(Configuration3.TextAlign.Value17) && points.ContainsKey(Configuration3.TextAlign.Value19)) profile.Background = new App.Data.RibbonSlot() { Ribbon = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value17], End = points[Configuration3.TextAlign.Value19] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value18) && points.ContainsKey(Configuration3.TextAlign.Value20)) profile.Foreground = new App.Data.PendingSlot() { Pending = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value18], End = points[Configuration3.TextAlign.Value20] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value19) && points.ContainsKey(Configuration3.TextAlign.Value21)) profile.Ruler = new App.Data.CursorSlot() { Cursor = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value19], End = points[Configuration3.TextAlign.Value21] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value20) && points.ContainsKey(Configuration3.TextAlign.Value22)) profile.Theme = new App.Data.BackupSlot() { Backup = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value20], End = points[Configuration3.TextAlign.Value22] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value21) && points.ContainsKey(Configuration3.TextAlign.Value23)) profile.Margin2 = new App.Data.OwnerSlot() { Owner = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value21], End = points[Configuration3.TextAlign.Value23] } };
            if (points.ContainsKey(Configuration3.TextAlign.Value22) && points.ContainsKey(Configuration3.TextAlign.Value24)) profile.Layout = new App.Data.SecondaryFilterSlot() { Secondary = new Geometry.LineSegment() { Start = points[Configuration3.TextAlign.Value22], End = points[Configuration3.TextAlign.Value24] } };
            // For ToPointDictionary to map this result, all twenty segment parts must be filled.
            // That takes every key from Value0 to Value24 except Value4, Value9, Value10 and
            // Value15.
            return profile;
        }
    }
}
