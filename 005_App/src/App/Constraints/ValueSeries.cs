/*
 * Declares a constraint-source record that pairs a double-to-double table with a Label2 source and
 * a bag of path hosts. The bag starts empty, the mode starts at Value0, the record starts
 * inactive, and Values stays null until assigned.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Core;
using App.Paths;
using App.Attributes;

namespace App.Constraints
{
    public class ValueSeries : RecordBase, IConstraintSource<IPathHost>, IProperties, IDescribable, IConstraintSettings
    {
        #region Properties

        [Order] public virtual System.Collections.Generic.Dictionary<System.Double, System.Double> Values { get; set; }

        public virtual Label2 Source6 { get; set; }

        public virtual Bag<IPathHost> Items { get; set; } = new Bag<IPathHost>();

        public virtual ConstraintMode Mode6 { get; set; } = ConstraintMode.Value0;

        public virtual System.Boolean IsActive { get; set; } = false;
        #endregion

    }
}
