/*
 * Collects settings for a shape: an origin point, a scale, a visibility flag, width, height and
 * depth, and an optional clip Dimension. All are plain read-write properties whose defaults come
 * from field initializers, and setters store values unchanged.
 */
using System.Diagnostics;

namespace App.Simulation
{
    public class ShapeOptions : ModelBases.ModelBase
    {
        /// <summary>
        /// Each ShapeOptions builds its own Point, so moving one instance's origin in place does
        /// not move another's.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.Point _origin = new ShapeModels.Point();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _scale = 1d;
        /// <summary>
        /// Starts false, so a fresh instance reports Visible as false until a caller sets it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _visible = false;
        /// <summary>
        /// Width and height share the same default while depth starts slightly smaller; the setters
        /// accept any value, zero or negative included.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _width = 0.115;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _height = 0.115;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _depth = 0.1;
        /// <summary>
        /// Null by default, unlike Origin, so code reading Clip must expect no Dimension until one
        /// is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.Dimension _clip = null;

        public virtual ShapeModels.Point Origin
        {
            get => _origin;
            set => _origin = value;
        }

        public virtual double Scale
        {
            get => _scale;
            set => _scale = value;
        }

        public virtual bool Visible
        {
            get => _visible;
            set => _visible = value;
        }

        public virtual double Width
        {
            get => _width;
            set => _width = value;
        }

        public virtual double Height
        {
            get => _height;
            set => _height = value;
        }

        public virtual double Depth
        {
            get => _depth;
            set => _depth = value;
        }

        public virtual ShapeModels.Dimension Clip
        {
            get => _clip;
            set => _clip = value;
        }
    }
}
