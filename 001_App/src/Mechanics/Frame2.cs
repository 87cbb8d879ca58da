using Geometry;

namespace Mechanics
{
    /// <summary>
    /// A coordinate frame: origin (Rotation) and three axes.
    /// </summary>
    public class Frame2 : Component, App.Contracts3.IRecord
    {
        public Frame2()
        {
        }

        public Frame2(Vector3D origin, Vector3 axisX, Vector3 axisY, Vector3 axisZ)
        {
            Rotation = origin;
            this.axisX = axisX;
            this.axisY = axisY;
            this.axisZ = axisZ;
        }

        /// <summary>The frame's origin.</summary>
        public virtual Vector3D Rotation { get; set; } = new Vector3D();
        public virtual Vector3 AxisX => axisX;
        public virtual Vector3 AxisY => axisY;
        public virtual Vector3 AxisZ => axisZ;

        // The same origin and axes under the names the extension classes read them by.

        private readonly Vector3 axisX = Vector3.UnitX;
        private readonly Vector3 axisY = Vector3.UnitY;
        private readonly Vector3 axisZ = Vector3.UnitZ;
    }
}
