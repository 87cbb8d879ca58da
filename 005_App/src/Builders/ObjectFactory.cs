/*
 * Builds model objects from defaults: enum values from raw indices, scale bounds, and workspaces
 * whose outline sits in a frame taken from an origin and a direction. CreateShape supplies an
 * elliptical outline when none is given and checks that the outline is closed and planar. It then
 * sets the workspace's filters before computing the frame, because the frame is read back from
 * those filters.
 */
namespace Builders
{
    public static class ObjectFactory
    {
        public static App.Model.EntryList CloneGroup(App.Model.EntryList entries) { App.Model.EntryList clone = AssemblyHooks.ObjectCloner.DeepClone<App.Model.EntryList>(entries); return clone; }
        /// <summary>
        /// An index of count - 2 or more falls back to 0. With five names, index 4 returns the
        /// first member and index 3 is kept. Negative indices are cast unchanged.
        /// </summary>
        public static App.Model.StatusKind ClampKindIndex(int index) { int count = System.Enum.GetNames(typeof(App.Model.StatusKind)).Length; if (index > count - 2) index = 0; App.Model.StatusKind kind = (App.Model.StatusKind)index; return kind; }
        public static App.Model.AngleSettings CreateStyleWithWidth(App.Model.StatusKind kind, double offset = 0.09) { return new App.Model.AngleSettings() { Kind = kind, Offset = offset }; }
        public static App.Model.OrientationSettings CreateLayerWithKind(App.Model.StatusLevel level) { return new App.Model.OrientationSettings() { Orientation = level }; }
        public static App.Model.StatusLevel ClampLayerIndex(int index) { int count = System.Enum.GetNames(typeof(App.Model.StatusLevel)).Length; if (index > count - 2) index = 0; App.Model.StatusLevel level = (App.Model.StatusLevel)index; return level; }
        /// <summary>
        /// Each bound is a fixed default times factor, so factor 2 gives MaxY 2, MinX 2.4 and MaxX
        /// 0.3. A call with one positional double binds to this overload, because the other
        /// overload would need defaults substituted.
        /// </summary>
        public static App.Model.BoundsValues CreateDefaultScale(double factor = 1) { return new App.Model.BoundsValues() { MaxY = 1d * factor, MinY = 1d * factor, MinX = 1.2d * factor, MaxX = 0.15d * factor, MaxZ = 0.4d * factor, MinZ = 1.4d * factor }; }
        public static App.Model.BoundsValues CreateDefaultScale(double maxY = 1.1, double minY = 1.1, double maxX = 0.15, double minX = 1.2, double maxZ = 0.4, double minZ = 1.4) { return new App.Model.BoundsValues() { MaxY = maxY, MinY = minY, MinX = minX, MaxX = maxX, MaxZ = maxZ, MinZ = minZ }; }

        public static App.Model.Workspace CreateShape(Geometry.Point2 origin, Geometry.Vector3 direction, Geometry.Barrier outline = null, double radiusY = 0.11, double radiusX = 0.078)
        {
            if (CurveGeometry.GeometryExtensions.IsNull(origin, App.Strings.StringTable.Text9(), App.Strings.StringTable.ShapeArgumentName()) || CurveGeometry.GeometryExtensions.IsNull(direction, App.Strings.StringTable.Text9(), App.Strings.StringTable.ShapeArgumentName())) return null;
            // The default outline is an ellipse with radii radiusX and radiusY in the local XY
            // plane. The step is pi/8, so indices 0 to 16 cover a full turn and point 16 repeats
            // point 0. That repeat closes the curve for the IsClosed check below.
            if (outline == null)
            {
                System.Collections.Generic.List<Geometry.Point2> points = new System.Collections.Generic.List<Geometry.Point2>();
                double step = 0.39269908169872414;
                for (int index = 0; index <= 16; index++)
                {
                    double x = radiusX * System.Math.Cos(step * index);
                    double y = radiusY * System.Math.Sin(step * index);
                    points.Add(CurveGeometry.ArcFactory.CreatePoint(x, y, 0d));
                }
                outline = CurveGeometry.ArcFactory.CreateBarrier(points);
            }
            // Both checks use a tolerance of 0.000001. A failing outline is logged and produces
            // null rather than a workspace.
            if (!CurveGeometry.GeometryExtensions.IsClosed(outline, 0.000001) || !CurveGeometry.GeometryExtensions.IsPlanar(outline, 0.000001)) { AssemblyHooks.Logger.Log(App.Strings.StringTable.InvalidOutlineMessage()); return null; }
            // Filters must be set before ComputeFrame, which reads the origin and direction from
            // them. The outline is then mapped from local coordinates into that frame.
            App.Data.FilterPair filters = Mapping.ModelFactory.CreateKwWithPair(origin, direction);
            App.Model.Workspace workspace = new App.Model.Workspace() { Filters = filters };
            Geometry.Frames.CoordinateFrame frame = Mapping.ModelExtensions.ComputeFrame(workspace);
            Geometry.Affine transform = CurveGeometry.ArcFactory.ToAffine(frame);
            workspace.Options = CurveGeometry.ShapeTransforms.Transform(outline, transform);
            return workspace;
        }
    }
}
