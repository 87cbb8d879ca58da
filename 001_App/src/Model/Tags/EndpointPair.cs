using System.Collections.Generic;
using App.Contracts3;
using Geometry;
using Geometry2;

namespace Model.Tags
{
    /// <summary>
    /// Start and End have different types: Start is a Polyline, End a single Vector3D.
    /// </summary>
    public class EndpointPair : EntityBase
    {
        public virtual Polyline Start
        {
            get => _start;
            set => _start = value;
        }

        public virtual Vector3D End
        {
            get => _end;
            set => _end = value;
        }
        
        /// <summary>
        /// Both ends start as fresh objects, so a new pair never returns null.
        /// </summary>
        private Polyline _start = new Polyline();
        private Vector3D _end = new Vector3D();
    }
}
