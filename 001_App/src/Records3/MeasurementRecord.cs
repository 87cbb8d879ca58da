using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;
using Geometry;

namespace Records3
{
    /// <summary>
    /// A tag family type to be placed on center lines
    /// </summary>
    public class NamedItem : INameable, Attribute2, IRecord
    {
        #region Private Fields

        /// <summary>
        /// Gets or sets top text of the family
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label = Resources.StringTable.Text010();
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the prefix value of the named family
        /// </summary>

        public virtual string Label
        {
            get => label;
            set => label = value;
        }
        #endregion
    }

    /// <summary>
    /// Holds view variables for annotation between models 
    /// </summary>
    public class MeasurementRecord : Attribute2, IRecord
    {
        #region Private Fields

        /// <summary>
        /// Null means no lower bound was set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? minValue = default(double?);

        /// <summary>
        /// Null means no upper bound was set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? maxValue = default(double?);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid identifier;

        /// <summary>
        /// Gets or sets a value indicating whether this record is enabled
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        /// <summary>
        /// Null means no tolerance was given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? tolerance = default(double?);
        #endregion

        #region Public Properties

        public virtual double? MinValue
        {
            get => minValue;
            set => minValue = value;
        }

        public virtual double? MaxValue
        {
            get => maxValue;
            set => maxValue = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this record is enabled
        /// </summary>

        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }

        public virtual Guid Identifier
        {
            get => identifier;
            set => identifier = value;
        }

        public virtual double? Tolerance
        {
            get => tolerance;
            set => tolerance = value;
        }
        #endregion
    }

    /// <summary>
    /// Child curves paired with child ids; both lists start null.
    /// </summary>
    public class NodeGroup : IFragment, Attribute2, IRecord
    {
        #region Private Fields

        /// <summary>
        /// Gets or sets axial branches contained within plantrun
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Curve2> children;

        /// <summary>
        /// Null until assigned, unlike most list fields here that start empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Guid> childIds;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets plant section uid associated with these fittings
        /// </summary>

        public virtual List<Guid> ChildIds
        {
            get => childIds;
            set => childIds = value;
        }

        /// <summary>
        /// Gets or sets axial branches contained within plantrun
        /// </summary>

        public virtual List<Curve2> Children
        {
            get => children;
            set => children = value;
        }
        #endregion
    }

    /// <summary>
    /// Link curves paired with linked ids; both lists start null.
    /// </summary>
    public class EdgeGroup : IFragment, Attribute2, IRecord
    {
        #region Private Fields

        /// <summary>
        /// Gets or sets axial branches contained within plantrun
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Curve2> links;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Guid> linkedIds;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets plant section uid associated with these fittings
        /// </summary>

        public virtual List<Guid> LinkedIds
        {
            get => linkedIds;
            set => linkedIds = value;
        }

        /// <summary>
        /// Gets or sets axial branches contained within plantrun
        /// </summary>

        public virtual List<Curve2> Links
        {
            get => links;
            set => links = value;
        }
        #endregion
    }
}
