/*
 * Holds a record of seven double properties, each marked with one attribute, and overrides the
 * RecordBase Label. It has no logic, so values stay zero until assigned.
 */
using System;
using Autodesk.Revit.DB;
using Core;
using App.Bounds;
using App.Attributes;
using App.Records;

namespace App.Models
{
    public class PhysicalProperties : RecordBase, IColumn, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
    {
        #region RecordBase

        public override System.String Label { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Length2 is the only property marked Key here.
        /// </summary>
        [Key]
        public virtual System.Double Length2 { get; set; }

        [ReadOnly]
        public virtual System.Double Width2 { get; set; }

        [ReadOnly]
        public virtual System.Double Thickness { get; set; }

        [Index]
        public virtual System.Double Density { get; set; }

        [Range]
        public virtual System.Double Mass { get; set; }

        /// <summary>
        /// Charge and Velocity are the two Hidden doubles.
        /// </summary>
        [Hidden]
        public virtual System.Double Charge { get; set; }

        [Hidden]
        public virtual System.Double Velocity { get; set; }
        #endregion

    }
}
