/*
 * Holds a property record of doubles and Vector3 values, each tagged with one attribute such as
 * Key, ReadOnly, Range, Format, Index or Hidden, and overrides the RecordBase label with Label2.
 * No property has an initializer, so every value keeps its default until set.
 */
using System;
using Autodesk.Revit.DB;
using Core;
using Geometry;
using App.Bounds;
using App.Attributes;
using App.Records;

namespace App.Models
{
    public class Dimensions2 : RecordBase, ISlab, IFrame, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
    {
        #region RecordBase

        public override System.String Label2 { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Weight and Height are the two properties marked Key in this class.
        /// </summary>
        [Key] public virtual System.Double Weight { get; set; }

        [Key] public virtual System.Double Height { get; set; }

        [ReadOnly] public virtual System.Double Depth { get; set; }

        [Range] public virtual Vector3 Origin { get; set; }

        [Format] public virtual Vector3 Anchor2 { get; set; }

        [ReadOnly] public virtual Vector3 Pivot { get; set; }

        [Index] public virtual Vector3 Offset { get; set; }

        [Range] public virtual System.Double Scale { get; set; }

        [Range] public virtual System.Double Rotation { get; set; }

        [Range] public virtual System.Double Angle { get; set; }

        [Format] public virtual System.Double Tension { get; set; }

        /// <summary>
        /// The six Hidden doubles from Gap through Bias carry only the attribute and no logic of
        /// their own.
        /// </summary>
        [Hidden] public virtual System.Double Gap { get; set; }

        [Hidden] public virtual System.Double Margin { get; set; }

        [Hidden] public virtual System.Double Padding { get; set; }

        [Hidden] public virtual System.Double Spacing { get; set; }

        [Hidden] public virtual System.Double Inset { get; set; }

        [Hidden] public virtual System.Double Bias { get; set; }
        #endregion

    }
}
