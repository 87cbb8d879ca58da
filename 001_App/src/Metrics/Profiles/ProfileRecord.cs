/*
 * Defines four profile records that implement IProfile, each a set of virtual properties over
 * private fields with no logic of its own. ProfileRecord holds a label, a score, an offset and a
 * list of samples. ProfileSettings and ProfileWithMode each hold a Wrapper, a TitleEntry-tagged
 * double, an enum defaulting to its Default member, a list of samples and further doubles.
 * ProfileList holds only a sample list. Every list starts empty and non-null for each instance,
 * and its getter returns the live list, so adding to it changes the record itself.
 */
using Core.Models;
using App.Settings2;
using App.Contracts3;
using App.Codes;
using Records4;
using Measurements;
using Metrics.Profiles;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;

namespace Metrics.Profiles
{
    public class ProfileRecord : EntityBase, IProfile, IEntity, IRecord
    {
        #region Properties

        /// <summary>
        /// The initial label comes from Resources.StringTable.Text010(), called once for each new
        /// ProfileRecord during construction; the Label property near the end of the class exposes
        /// this field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label = Resources.StringTable.Text010();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Double score = 0;
        public virtual Double Score
        {
            get { return score; }
            set { score = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Double offset = 0;
        public virtual Double Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ISample> samples = new List<ISample>();
        /// <summary>
        /// Setting Samples stores the caller's list reference rather than a copy. Null is also
        /// accepted, after which readers of Samples get null instead of the empty default.
        /// </summary>
        public virtual List<ISample> Samples
        {
            get { return samples; }
            set { samples = value; }
        }

        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }
        #endregion
    }

    #region Class
    public class ProfileSettings : EntityBase, IProfile, IEntity, IRecord, IComponent, IDescribable
    {
        #region Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Wrapper window = new Wrapper();
        public virtual Wrapper Window
        {
            get { return window; }
            set { window = value; }
        }

        /// <summary>
        /// Threshold is the TitleEntry-tagged value of ProfileSettings, as Tolerance is for
        /// ProfileWithMode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double threshold = 0d;
        [TitleEntry]
        public virtual double Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ProfileMode mode = ProfileMode.Default;
        public virtual ProfileMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Any ISample, whether SampleRecord or SampleCounter, can be added to History, so readers
        /// must check each element's type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ISample> history = new List<ISample>();
        public virtual List<ISample> History
        {
            get { return history; }
            set { history = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Double baseline = 0;
        public virtual Double Baseline
        {
            get { return baseline; }
            set { baseline = value; }
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// ProfileList carries only Entries; like the other lists here, the setter replaces the list
    /// rather than copying it.
    /// </summary>
    public class ProfileList : EntityBase, IProfile, IEntity, IRecord
    {
        #region Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ISample> entries = new List<ISample>();
        public virtual List<ISample> Entries
        {
            get { return entries; }
            set { entries = value; }
        }
        #endregion
    }

    #region Class
    public class ProfileWithMode : EntityBase, IProfile, IEntity, IRecord, IComponent, IDescribable
    {
        #region Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Wrapper options = new Wrapper();
        public virtual Wrapper Options
        {
            get { return options; }
            set { options = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double tolerance = 0d;
        [TitleEntry]
        public virtual double Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ProfileKind kind = ProfileKind.Default;
        public virtual ProfileKind Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ISample> items = new List<ISample>();
        public virtual List<ISample> Items
        {
            get { return items; }
            set { items = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Double limit = 0;
        /// <summary>
        /// Limit is the only property tagged TripleSignedAttribute; Gain below, also a double
        /// defaulting to 0, carries no attribute.
        /// </summary>
        [TripleSignedAttribute]
        public virtual Double Limit
        {
            get { return limit; }
            set { limit = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double gain = 0;
        public virtual double Gain
        {
            get { return gain; }
            set { gain = value; }
        }

        #endregion
    }
    #endregion

}
