/*
 * Carries six readonly bound values alongside the ordered base record. It has the same interfaces
 * and the same attribute layout as GapRecord: SettingProfile05 on Bound1 to Bound3 and TitleEntry
 * on Bound4 to Bound6. Every value comes from the constructor and stays fixed afterwards.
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

namespace App.Ranges
{
	public partial class RangeRecordB : OrderedRecord2, IRadialShape, IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, App.Contracts3.IDescribed, IMeasureLabeled, IMeasure, IBoundsShape, IMeasurable
	{
        private readonly double _bound1;
		private readonly double _bound2;
		private readonly double _bound3;
		private readonly double _bound4;
		private readonly double _bound5;
		private readonly double _bound6;

		[SettingProfile05]
		public virtual double Bound1 => _bound1;

		[SettingProfile05]
		public virtual double Bound2 => _bound2;

		[SettingProfile05]
		public virtual double Bound3 => _bound3;

		[TitleEntry]
		public virtual double Bound4 => _bound4;

		[TitleEntry]
		public virtual double Bound5 => _bound5;

		[TitleEntry]
		public virtual double Bound6 => _bound6;

		/// <summary>
		/// The base constructor runs first with the six shared arguments. The bounds are then
		/// copied as passed, with no check against lower, upper or one another.
		/// </summary>
		public RangeRecordB(IComparable first, IComparable second, int order, double lower, double upper, int rank, double bound1, double bound2, double bound3, double bound4, double bound5, double bound6)
            : base(first, second, order, lower, upper, rank)
		{
			_bound1 = bound1;
			_bound2 = bound2;
			_bound3 = bound3;
			_bound4 = bound4;
			_bound5 = bound5;
			_bound6 = bound6;
        }
    }
}
