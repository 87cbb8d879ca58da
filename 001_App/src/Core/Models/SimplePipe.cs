/*
 * Plain record for a pipe between a start and an end point, with a sampled cross-section and an
 * elevation. Properties are virtual pass-throughs to private fields with no checks. The explicit
 * ILinkedPair members let the extension methods measure it the same way as ComplexPipe.
 */
using System.Diagnostics;
using App.Settings2;
using App.Contracts3;
using Geometry;
using Geometry.Spline;
using Records4;

namespace Core.Models
{
    public class SimplePipe : EntityBase, Contact, IDescribable, IRecord, IEditable, ILinkedPair, IEntity
    {
        // ILinkedPair's two ends (read by Extensions.ModelExtensions) are this record's StartNode and EndNode.
        Geometry.Vector3D ILinkedPair.Primary { get => StartNode; set => StartNode = value; }
        Geometry.Vector3D ILinkedPair.Secondary { get => EndNode; set => EndNode = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D startNode = null;

        public virtual Vector3D StartNode {
          get { return startNode; }
          set {
            startNode = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D endNode = null;

        public virtual Vector3D EndNode {
          get { return endNode; }
          set {
            endNode = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CurveSample section = null;

        public virtual CurveSample Section {
          get { return section; }
          set {
            section = value;
          }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double elevation = 0;

        /// <summary>
        /// Here Elevation, not a length, carries TitleEntry, unlike ComplexPipe.
        /// </summary>
        [TitleEntry]
        public virtual double Elevation {
          get { return elevation; }
          set {
            elevation = value;
          }
        }
    }
}
