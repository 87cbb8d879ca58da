/*
 * Holds a list of Workspace objects in EntryList and a group of numeric, boolean, Barrier and
 * Point2 settings with fixed defaults in ModelParameters, each exposed through virtual properties
 * over private fields with no validation.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Geometry;
using Core;
using App.Model;

namespace App.Model
{
    // EntryList is the data container class. It holds the collection.
    public class EntryList : RecordBase
    {
        /// <summary>
        /// The setter stores the caller's list itself rather than a copy, so later changes the
        /// caller makes to that list show up here; assigning null leaves Entries null.
        /// </summary>
        public virtual List<Workspace> Entries
        {
            get => entries;
            set => entries = value;
        }

        /// <summary>
        /// Starts as an empty list, so a new EntryList can be enumerated or appended to without a
        /// null check.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Workspace> entries
            = new List<Workspace>();
    }

    public class ModelParameters : RecordBase
    {
        public virtual Barrier Curve
        {
            get => curve;
            set => curve = value;
        }

        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        public virtual double Tension
        {
            get => tension;
            set => tension = value;
        }

        public virtual double Stiffness
        {
            get => stiffness;
            set => stiffness = value;
        }

        public virtual double Damping
        {
            get => damping;
            set => damping = value;
        }

        public virtual Point2 Material
        {
            get => material;
            set => material = value;
        }

        /// <summary>
        /// The initializer runs for each new ModelParameters, so every instance gets its own
        /// Barrier and two fresh instances never share one.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Barrier curve
            = new Barrier();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double weight
            = 1;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool enabled
            = false;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double tension
            = 0.115;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double stiffness
            = 0.115;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double damping
            = 0.1;

        /// <summary>
        /// Material starts null, unlike Curve, so code reading Material from a fresh instance must
        /// handle null before using it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Point2 material
            = null;
    }
}
