/*
 * Plain data record for a pipe with an inlet and an outlet point, an elevation, a cross-section
 * curve and a stored length. Each property is virtual and reads or writes its private field with
 * no validation or notification. Node and section fields start null and the numbers start at 0.
 */
using System.Diagnostics;
using App.Settings2;
using App.Contracts3;
using Geometry;
using Geometry.Spline;
using Records4;

namespace Core.Models
{
    public class ComplexPipe : EntityBase, ILinkedPair, IEntity, IRecord, Contact, IDescribable, IEditable
    {
        // ILinkedPair's two ends (read by Extensions.ModelExtensions) are this record's InletNode and OutletNode.
        Geometry.Vector3D ILinkedPair.Primary { get => InletNode; set => InletNode = value; }
        Geometry.Vector3D ILinkedPair.Secondary { get => OutletNode; set => OutletNode = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D inletNode = null;

        public virtual Vector3D InletNode {
          get { return inletNode; }
          set {
            inletNode = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D outletNode = null;

        public virtual Vector3D OutletNode {
          get { return outletNode; }
          set {
            outletNode = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double elevation = 0;

        public virtual double Elevation {
          get { return elevation; }
          set {
            elevation = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CurveSegment section = null;

        public virtual CurveSegment Section {
          get { return section; }
          set {
            section = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double length = 0;

        /// <summary>
        /// Length is stored as given. The extension methods take the segment length from the two
        /// nodes instead, so this value and that one can differ.
        /// </summary>
        [TitleEntry]
        public virtual double Length {
          get { return length; }
          set {
            length = value;
          }
        }
    }
}
