/*
 * Entity that also serves as an ILinkedItem by mapping each interface member onto its own
 * properties: ParentId to Id41, ReferenceId to OwnerId, Source2 to Registry, Ratio to Weight21 and
 * Box to Geometry. Reads and writes through either view reach the same fields.
 */
using System;
using System.Diagnostics;
using App.Contracts3;
using Geometry;

namespace Model.Tracks
{
    public class Entity2 : EntityBase, ILinkedItem, IEntity, IRecord
    {
        Guid ILinkedItem.ParentId { get => Id41; set => Id41 = value; }
        Guid ILinkedItem.ReferenceId { get => OwnerId; set => OwnerId = value; }
        EntityRegistry ILinkedItem.Source2 { get => Registry; set => Registry = value; }
        double ILinkedItem.Ratio { get => Weight21; set => Weight21 = value; }
        Curve2 ILinkedItem.Box { get => Geometry; set => Geometry = value; }

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Curve2 geometry;
        #endregion

        #region Public Properties

        public virtual Guid Id41
        {
            get => id41;
            set => id41 = value;
        }

        public virtual Guid OwnerId
        {
            get => ownerId;
            set => ownerId = value;
        }

        public virtual EntityRegistry Registry
        {
            get => registry;
            set => registry = value;
        }

        public virtual double Weight21
        {
            get => weight21;
            set => weight21 = value;
        }

        public virtual Curve2 Geometry
        {
            get => geometry;
            set => geometry = value;
        }
        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid id41 = Guid.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid ownerId = Guid.Empty;

        /// <summary>
        /// Each instance starts with its own empty registry unless one is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EntityRegistry registry = new EntityRegistry();

        /// <summary>
        /// The ratio defaults to 1 and the two identifiers default to Guid.Empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight21 = 1;
        #endregion
    }
}
