/*
 * Replaces a workspace's outline with a given barrier mapped into the workspace's own frame,
 * either for one workspace or for every workspace in a list.
 */
namespace Updating
{
    public static class ValueApplier
    {
        public static void ApplyValue(this App.Model.Workspace workspace, Geometry.Barrier barrier)
        {
            if (workspace == null || CurveGeometry.GeometryExtensions.IsNull(barrier, App.Strings.StringTable.Text9(), App.Strings.StringTable.BarrierArgumentName())) return;
            // An open or non-planar barrier is logged and leaves Options unchanged. The tolerance
            // of 0.000001 matches the one in CreateShape.
            if (!CurveGeometry.GeometryExtensions.IsClosed(barrier, 0.000001) || !CurveGeometry.GeometryExtensions.IsPlanar(barrier, 0.000001)) { AssemblyHooks.Logger.Log(App.Strings.StringTable.InvalidOutlineMessage()); return; }
            Geometry.Frames.CoordinateFrame frame = Mapping.ModelExtensions.ComputeFrame(workspace);
            Geometry.Affine transform = CurveGeometry.ArcFactory.ToAffine(frame);
            workspace.Options = CurveGeometry.ShapeTransforms.Transform(barrier, transform);
        }

        public static void ApplyValue(this App.Model.EntryList entries, Geometry.Barrier barrier)
        {
            if (entries == null || CurveGeometry.GeometryExtensions.IsNull(barrier, App.Strings.StringTable.Text9(), App.Strings.StringTable.BarrierArgumentName())) return;
            // The inner check skips a null workspace in the list. An invalid barrier is logged
            // once for each non-null workspace.
            foreach (App.Model.Workspace workspace in entries.Entries) ApplyValue(workspace, barrier);
        }
    }
}
