/*
 * Keeps one constraint record as mutable state: two Vector3 points, a Label2 source, a bag of
 * PathEntry children, a ConstraintMode and an active flag. Each virtual property reads or writes
 * only its own private field, without validation, so callers decide what values are consistent.
 */
using Annotations;
using App.Paths;
using Core;
using Geometry;

namespace App.Constraints
{
    using System.Diagnostics;

    public class Layer : Core.RecordBase, IConstraintSource<App.Paths.PathEntry>, Core.IProperties, Core.IDescribable, IConstraintSettings
    {
        [Bindable]
        public virtual Vector3 Start
        {
            get => start;
            set => start = value;
        }

        /// <summary>
        /// Start and End begin as fresh Vector3 instances.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Vector3 start = new Vector3();

        [Optional]
        public virtual Vector3 End
        {
            get => end;
            set => end = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Vector3 end = new Vector3();

        public virtual Label2 Source9
        {
            get => source;
            set => source = value;
        }

        /// <summary>
        /// No initialiser, so Source9 stays null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Label2 source;

        public virtual Bag<PathEntry> Children
        {
            get => children;
            set => children = value;
        }

        /// <summary>
        /// The empty Bag is replaced wholesale by the setter, with no check on the new value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Bag<PathEntry> children = new Bag<PathEntry>();

        public virtual ConstraintMode Mode10
        {
            get => mode;
            set => mode = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ConstraintMode mode = ConstraintMode.Value0;

        public virtual bool IsActive
        {
            get => isActive;
            set => isActive = value;
        }

        /// <summary>
        /// A new Layer is inactive and in mode Value0 until a caller changes them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool isActive = false;
    }
}
