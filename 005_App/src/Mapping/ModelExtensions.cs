/*
 * Derives a coordinate frame for a workspace from its stored origin and direction, and flattens a
 * profile's segments into a dictionary keyed by name strings. ComputeFrame places the outlines
 * both when CreateShape builds a workspace and when ApplyValue replaces its outline.
 */
namespace Mapping
{
    public static class ModelExtensions
    {
        public static Geometry.Frames.CoordinateFrame ComputeFrame(this App.Model.Workspace workspace)
        {
            if (workspace == null) return null;
            // Taking Cross as the usual cross product, direction (1,0,0) gives side (0,1,0) and up
            // (0,0,1), and after negation axis (0,1,0). A direction parallel to UnitZ makes side
            // zero, so up and axis are zero vectors too.
            Geometry.Vector3 side = CurveGeometry.GeometryExtensions.Cross(Geometry.Vector3.UnitZ, workspace.Filters.Details.Metadata);
            Geometry.Vector3 up = CurveGeometry.GeometryExtensions.Cross(workspace.Filters.Details.Metadata, side);
            Geometry.Vector3 axis = CurveGeometry.GeometryExtensions.Cross(workspace.Filters.Details.Metadata, up);
            axis = CurveGeometry.ShapeTransforms.Negate(axis);
            axis = CurveGeometry.ShapeTransforms.Normalize(axis);
            up = CurveGeometry.ShapeTransforms.Normalize(up);
            // The frame's origin is the stored Summary point, and axis and up are its two
            // directions.
            Geometry.Frames.CoordinateFrame frame = CurveGeometry.ArcFactory.CreateFrame(workspace.Filters.Details.Summary, axis, up);
            return frame;
        }

        public static System.Collections.Generic.Dictionary<string, Geometry.LineSegment> ToPointDictionary(this Configuration3.ProfileSet profile)
        {
            if (profile == null)
            {
                AssemblyHooks.Logger.Log(App.Strings.StringTable.NullProfileMessage());
                return null;
            }
            // All twenty profile parts are read, so each one must be set. BuildOyFromDictionary
            // leaves a part unset when either of its end points is missing. Header is not mapped.
            // If two keys returned the same string, the collection initializer would throw
            // ArgumentException.
            System.Collections.Generic.Dictionary<string, Geometry.LineSegment> segments = new System.Collections.Generic.Dictionary<string, Geometry.LineSegment>()
            {
                { App.Strings.StringTable.ShadowKey(), profile.Shadow.Queued },
                { App.Strings.StringTable.HighlightKey(), profile.Highlight.Beacon },
                { App.Strings.StringTable.TooltipKey(), profile.Tooltip.Draft },
                { App.Strings.StringTable.ScaleKey(), profile.Scale.Badge },
                { App.Strings.StringTable.LabelKey(), profile.Label.Fallback },
                { App.Strings.StringTable.MarkerKey(), profile.Marker.Marker },
                { App.Strings.StringTable.SeriesKey(), profile.Series.Archive },
                { App.Strings.StringTable.FooterKey(), profile.Footer.Destination },
                { App.Strings.StringTable.MarginsKey(), profile.Margins.Secondary },
                { App.Strings.StringTable.PaddingKey(), profile.Padding.Caption },
                { App.Strings.StringTable.BordersKey(), profile.Borders.Secondary },
                { App.Strings.StringTable.LegendKey(), profile.Legend.Tag },
                { App.Strings.StringTable.AxisKey(), profile.Axis.Anchor },
                { App.Strings.StringTable.GridKey(), profile.Grid.Tertiary },
                { App.Strings.StringTable.BackgroundKey(), profile.Background.Ribbon },
                { App.Strings.StringTable.RulerKey(), profile.Ruler.Cursor },
                { App.Strings.StringTable.ForegroundKey(), profile.Foreground.Pending },
                { App.Strings.StringTable.ThemeKey(), profile.Theme.Backup },
                { App.Strings.StringTable.Margin2Key(), profile.Margin2.Owner },
                { App.Strings.StringTable.LayoutKey(), profile.Layout.Secondary }
            };
            return segments;
        }
    }
}
