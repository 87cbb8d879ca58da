/*
 * Adds a read-only sequence of measured doubles to an OrderedRecord and inherits its keys and
 * ordering unchanged.
 */
namespace App.Measurements
{
    using System.Diagnostics;
    using System.Collections.Generic;
    using App.Contracts3;
    using App.Ordering;
    using System;
    using App.Contracts2;
    using App.Settings2;

    public class MeasurementRecord : OrderedRecord, IMeasureRecord, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IReadOnlyList<double> values;

        [SettingProfile04]
        public virtual IReadOnlyList<double> Values => values;

        /// <summary>
        /// Keys go to the base in primary, quaternary, tertiary, secondary order. The list is
        /// stored by reference, so the caller's later changes show through Values.
        /// </summary>
        public MeasurementRecord(IComparable primary, IComparable quaternary, IComparable tertiary, IComparable secondary, List<double> measuredValues) : base(primary, quaternary, tertiary, secondary) => values = measuredValues;
    }
}
