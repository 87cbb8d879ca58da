/*
 * Adds six fixed numbers to the shared ordered record in OrderedRecord2. The first three Gap
 * properties are tagged SettingProfile05 and the last three TitleEntry, the same layout
 * RangeRecordA and RangeRecordB use. Its interface list matches RangeRecordB's, including
 * IRadialShape.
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
	public partial class GapRecord : OrderedRecord2, IRadialShape, IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, App.Contracts3.IDescribed, IMeasureLabeled, IMeasure, IBoundsShape, IMeasurable
	{
        private readonly double _gap1;

		private readonly double _gap2;

		private readonly double _gap3;

		private readonly double _gap4;

		private readonly double _gap5;

		private readonly double _gap6;

		[SettingProfile05]
		public virtual double Gap1 => _gap1;

		[SettingProfile05]
		public virtual double Gap2 => _gap2;

		[SettingProfile05]
		public virtual double Gap3 => _gap3;

		[TitleEntry]
		public virtual double Gap4 => _gap4;

		[TitleEntry]
		public virtual double Gap5 => _gap5;

		[TitleEntry]
		public virtual double Gap6 => _gap6;

		/// <summary>
		/// The base constructor receives first, second, order, lower, upper and rank unchanged and
		/// runs before these assignments. Nothing here relates the gaps to lower or upper, or
		/// checks them.
		/// </summary>
		public GapRecord(IComparable first, IComparable second, int order, double lower, double upper, int rank, double gap1, double gap2, double gap3, double gap4, double gap5, double gap6)
			: base(first, second, order, lower, upper, rank)
		{
			_gap1 = gap1;
			_gap2 = gap2;
			_gap3 = gap3;
			_gap4 = gap4;
			_gap5 = gap5;
			_gap6 = gap6;
		}
	}
}
