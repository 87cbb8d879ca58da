/*
 * Declares three constraint-source records that share one shape. Each has a settings value (a
 * lookup table, a bounds vector or a total), a Label2 source, a bag of items the constraint
 * covers, a mode and an on/off flag. Each item bag starts empty and each record starts inactive,
 * so a new instance has no targets until it is filled and switched on.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Core;
using Geometry;
using App.Paths;
using App.Attributes;

namespace App.Constraints
{
    public class LookupSeries : RecordBase, IConstraintSource<Record>, IProperties, IDescribable, IConstraintSettings
    {
        #region Properties

        /// <summary>
        /// Values has no initializer, so it stays null until assigned, and code that reads it on a
        /// fresh LookupSeries must allow for that.
        /// </summary>
        [Order] public virtual System.Collections.Generic.Dictionary<System.Double, System.Double> Values { get; set; }

        public virtual ConstraintTarget Lookup { get; set; }

        public virtual Label2 Source3 { get; set; }

        public virtual Bag<Record> Items { get; set; } = new Bag<Record>();

        /// <summary>
        /// Unlike the other two series here, LookupSeries starts with its mode at Value1 rather
        /// than Value0.
        /// </summary>
        public virtual ConstraintMode Mode3 { get; set; } = ConstraintMode.Value1;

        public virtual System.Boolean IsActive { get; set; } = false;
        #endregion

    }

    public class BoundedSeries : RecordBase, IConstraintSource<IPathHost>, IProperties, IDescribable, IConstraintSettings
    {
        #region Properties

        [Input] public virtual Vector3 Bounds { get; set; } = new Vector3();

        public virtual Label2 Source2 { get; set; }

        public virtual Bag<IPathHost> Items { get; set; } = new Bag<IPathHost>();

        public virtual ConstraintMode Mode2 { get; set; } = ConstraintMode.Value0;

        public virtual System.Boolean IsActive { get; set; } = false;
        #endregion

    }

    public class TotalSeries : RecordBase, IConstraintSource<IPathHost>, IProperties, IDescribable, IConstraintSettings
    {
        #region Properties

        [Order] public virtual System.Double Total { get; set; } = 0;

        public virtual Label2 Source7 { get; set; }

        public virtual Bag<IPathHost> Items { get; set; } = new Bag<IPathHost>();

        public virtual ConstraintMode Mode7 { get; set; } = ConstraintMode.Value0;

        public virtual System.Boolean IsActive { get; set; } = false;
        #endregion

    }
}
