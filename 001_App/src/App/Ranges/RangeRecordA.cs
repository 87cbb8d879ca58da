/*
 * Stores six readonly limit values on top of the ordered base record. Like GapRecord, the first
 * three properties are tagged SettingProfile05 and the last three TitleEntry. Unlike GapRecord and
 * RangeRecordB, it does not implement IRadialShape, so code that selects records by that interface
 * never picks up a RangeRecordA.
 */
using System;
using ClosedXML;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using App.Curves;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using Annotations3;
using System.Xml.Schema;
using Autodesk.Revit.Creation;

namespace App.Ranges
{
	public partial class RangeRecordA : OrderedRecord2, IBoundsShape, IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, App.Contracts3.IDescribed, IMeasureLabeled, IMeasure, IMeasurable
	{
        private readonly double _limit1;
        private readonly double _limit2;
        private readonly double _limit3;
        private readonly double _limit4;
        private readonly double _limit5;
        private readonly double _limit6;

        [SettingProfile05]
        public virtual double Limit1 => _limit1;

        [SettingProfile05]
        public virtual double Limit2 => _limit2;

        [SettingProfile05]
        public virtual double Limit3 => _limit3;

        [TitleEntry]
        public virtual double Limit4 => _limit4;

        [TitleEntry]
        public virtual double Limit5 => _limit5;

        [TitleEntry]
        public virtual double Limit6 => _limit6;

        /// <summary>
        /// The six shared values go straight to OrderedRecord2 before the body runs. The six limits
        /// follow positionally and are stored as given, so swapping two of them compiles without
        /// complaint.
        /// </summary>
        public RangeRecordA(IComparable first, IComparable second, int order, double lower, double upper, int rank, double limit1, double limit2, double limit3, double limit4, double limit5, double limit6)
            : base(first, second, order, lower, upper, rank)
		{
			_limit1 = limit1;
			_limit2 = limit2;
			_limit3 = limit3;
			_limit4 = limit4;
			_limit5 = limit5;
			_limit6 = limit6;
        }
	}
}
