/*
 * Read-only face geometry with one colour. GetBoundingBox reads its Positions, and
 * BuildMeshDisplay turns the whole object into draw buffers.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;


namespace Rendering
{

    public class MeshGeometry
    {
        public MeshGeometry(
          List<XYZ> positions,
          List<int[]> faces,
          List<XYZ> normals,
          ColorWithTransparency color)
        {
            Positions = positions;
            Faces = faces;
            Normals = normals;
            Color = color;
        }

        public List<XYZ> Positions { get; }

        public List<int[]> Faces { get; }

        public List<XYZ> Normals { get; }

        public ColorWithTransparency Color { get; }
    }
}
