/*
 * Holds a record of three scalar doubles, six Vector3 values and seven Hidden doubles, each tagged
 * with one attribute, and overrides the RecordBase Label. It implements the same interface list as
 * Dimensions2 but adds no logic, so every property keeps its default until assigned.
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
    public class WaveSignal : RecordBase, ISlab, IFrame, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
    {
        #region RecordBase

        public override System.String Label { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Frequency and Period are both marked Key, while Phase, which follows them, is ReadOnly.
        /// </summary>
        [Key] public virtual System.Double Frequency { get; set; }

        [Key] public virtual System.Double Period { get; set; }

        [ReadOnly] public virtual System.Double Phase { get; set; }

        [Range] public virtual Vector3 Start2 { get; set; }

        [Range] public virtual Vector3 End2 { get; set; }

        [ReadOnly] public virtual Vector3 Midpoint2 { get; set; }

        [Index] public virtual Vector3 Direction { get; set; }

        [Format] public virtual Vector3 Normal { get; set; }

        [Format] public virtual Vector3 Tangent { get; set; }

        /// <summary>
        /// The Hidden block runs from Curvature through Azimuth.
        /// </summary>
        [Hidden] public virtual System.Double Curvature { get; set; }

        [Hidden] public virtual System.Double Torsion { get; set; }

        [Hidden] public virtual System.Double Slope { get; set; }

        [Hidden] public virtual System.Double Elevation { get; set; }

        [Hidden] public virtual System.Double Heading { get; set; }

        [Hidden] public virtual System.Double Bearing { get; set; }

        [Hidden] public virtual System.Double Azimuth { get; set; }
        #endregion

    }
}
