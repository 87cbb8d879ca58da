/*
 * Defines four channel entity types with the same shape: input and output Vector3 values, a Label2
 * header, an EntityList of Route items, a Direction mode and an enabled flag. The four differ only
 * in the attributes placed on Inputs and Outputs, so a change to the shared members has to be
 * repeated in each type. Every property is a virtual pass-through to its field with no validation.
 * A new instance starts disabled, with Direction.None, a null header and an empty item list.
 */
using System.Diagnostics;

using App.Contracts3;
using App.Models3;
using App.Settings2;
using Geometry;

namespace App.Profiles2
{
    public partial class PrimaryChannel : EntityBase, ISeriesHolder<Route>, IEntity, IRecord, IDirected
    {
        /// <summary>
        /// Created by the field initializer for each instance; the setter swaps in the whole value
        /// without checking it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 inputs = new Vector3();

        [CountEntry]
        public virtual Vector3 Inputs
        {
            get => inputs;
            set => inputs = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 outputs = new Vector3();

        [NegativeEntry]
        public virtual Vector3 Outputs
        {
            get => outputs;
            set => outputs = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label2 header = null;

        public virtual Label2 Header
        {
            get => header;
            set => header = value;
        }

        /// <summary>
        /// A new channel does not share its list with any other instance, but the setter can make
        /// several channels point at one list, after which an edit through one shows in all of
        /// them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EntityList<Route> items = new EntityList<Route>();

        /// <summary>
        /// The getter returns the stored list itself, so callers that add or remove items edit the
        /// channel's state directly.
        /// </summary>
        public virtual EntityList<Route> Items
        {
            get => items;
            set => items = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Direction mode = Direction.None;

        /// <summary>
        /// Mode starts at Direction.None and IsEnabled at false; nothing here links the two, so
        /// enabling a channel leaves its direction unchanged.
        /// </summary>
        public virtual Direction Mode
        {
            get => mode;
            set => mode = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }
    }

    public partial class SecondaryChannel : EntityBase, ISeriesHolder<Route>, IEntity, IRecord, IDirected
    {
        /// <summary>
        /// Same layout and defaults as PrimaryChannel; here only the attributes on Inputs and
        /// Outputs differ.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 inputs = new Vector3();

        [SettingProfile05]
        public virtual Vector3 Inputs
        {
            get => inputs;
            set => inputs = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 outputs = new Vector3();

        [TitleEntry]
        public virtual Vector3 Outputs
        {
            get => outputs;
            set => outputs = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label2 header = null;

        public virtual Label2 Header
        {
            get => header;
            set => header = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EntityList<Route> items = new EntityList<Route>();

        /// <summary>
        /// A separate list per instance, just as in PrimaryChannel; the getter exposes it for
        /// direct edits.
        /// </summary>
        public virtual EntityList<Route> Items
        {
            get => items;
            set => items = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Direction mode = Direction.None;

        public virtual Direction Mode
        {
            get => mode;
            set => mode = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        /// <summary>
        /// Starts false, and setting it has no side effect on Mode or Items.
        /// </summary>
        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }
    }

    public partial class TertiaryChannel : EntityBase, ISeriesHolder<Route>, IEntity, IRecord, IDirected
    {
        /// <summary>
        /// Same layout and defaults as the other channel types, with SettingProfile01 and
        /// SettingProfile13 on its vectors.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 inputs = new Vector3();

        [SettingProfile01]
        public virtual Vector3 Inputs
        {
            get => inputs;
            set => inputs = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 outputs = new Vector3();

        [SettingProfile13]
        public virtual Vector3 Outputs
        {
            get => outputs;
            set => outputs = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label2 header = null;

        public virtual Label2 Header
        {
            get => header;
            set => header = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EntityList<Route> items = new EntityList<Route>();

        public virtual EntityList<Route> Items
        {
            get => items;
            set => items = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Direction mode = Direction.None;

        public virtual Direction Mode
        {
            get => mode;
            set => mode = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }
    }

    public partial class QuaternaryChannel : EntityBase, ISeriesHolder<Route>, IEntity, IRecord, IDirected
    {
        /// <summary>
        /// Same layout and defaults again; TriStateAttribute and ShortEntry are the only members
        /// that set this type apart.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 inputs = new Vector3();

        [TriStateAttribute]
        public virtual Vector3 Inputs
        {
            get => inputs;
            set => inputs = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 outputs = new Vector3();

        [ShortEntry]
        public virtual Vector3 Outputs
        {
            get => outputs;
            set => outputs = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label2 header = null;

        public virtual Label2 Header
        {
            get => header;
            set => header = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EntityList<Route> items = new EntityList<Route>();

        /// <summary>
        /// The setter accepts null, so code iterating Items after an outside assignment cannot
        /// assume a list is present.
        /// </summary>
        public virtual EntityList<Route> Items
        {
            get => items;
            set => items = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Direction mode = Direction.None;

        public virtual Direction Mode
        {
            get => mode;
            set => mode = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }
    }
}
