/*
 * Re-places a profile on existing wires by repeating the last steps of CreateWire: the frame comes
 * from each wire's Primary.Channel, and the transformed profile replaces Secondary.
 */
using Diagnostics;
using App.Geometry;
using Geometry;
using Geometry2;
using App.Factories;
using Resources;

namespace App.Transforms
{
    public static class TransformExtensions
    {
        public static void ApplyTransform(this SessionState lineW1, Polyline pt)
        {
            if (lineW1 == null || GeometryExtensions3.ReportIfNull(pt, StringTable.Text010(), StringTable.PolylineParamName()))
                return;
            // A profile that fails either check only logs a warning and leaves Secondary as it
            // was; a null wire returns without any report.
            if (!GeometryExtensions3.IsValid(pt, 1E-06) || !GeometryExtensions3.IsClosed2(pt, 1E-06))
                Logger.Warn(StringTable.InvalidPolylineMessage());
            else
            {
                var mcs = lineW1.ToPolyline();
                Matrix4x4 ocs = GeometryFactory.FrameToMatrix(mcs);
                lineW1.Secondary = GeometryExtensions2.TransformBy(pt, ocs);
            }
        }


        public static void ApplyTransform(this NodeCollection A, Polyline pt)
        {
            if (A == null || GeometryExtensions3.ReportIfNull(pt, StringTable.Text010(), StringTable.PolylineParamName())) return;

            // The profile is checked for null once here, and the same profile is applied to each
            // item in turn.
            foreach (var lineW1 in A.Items)
                lineW1.ApplyTransform(pt);
        }
    }
}
