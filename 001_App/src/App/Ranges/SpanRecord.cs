/*
 * Keeps six readonly span values on an ordered base record and implements fewer interfaces than
 * the other range records. The first three Span properties are tagged SettingProfile01 and the
 * last three SettingProfile13, not the SettingProfile05 and TitleEntry pair used by its siblings.
 */
using System;
using ClosedXML;
using Autodesk.Revit.DB;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using static App.Ranges.SpanRecord;

namespace App.Ranges
{
	public partial class SpanRecord : OrderedRecord2, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, App.Contracts3.IDescribed
	{
        private readonly double _span1;

        private readonly double _span2;

        private readonly double _span3;

        private readonly double _span4;

        private readonly double _span5;

        private readonly double _span6;

        [SettingProfile01]
        public virtual double Span1 => _span1;

        [SettingProfile01]
        public virtual double Span2 => _span2;

        [SettingProfile01]
        public virtual double Span3 => _span3;

        [SettingProfile13]
        public virtual double Span4 => _span4;

        [SettingProfile13]
        public virtual double Span5 => _span5;

        [SettingProfile13]
        public virtual double Span6 => _span6;

        /// <summary>
        /// The shared six arguments reach OrderedRecord2 unchanged before the spans are stored.
        /// Since every span is a double, the order of the arguments alone decides which property
        /// gets which value.
        /// </summary>
        public SpanRecord(IComparable first, IComparable second, int order, double lower, double upper, int rank, double span1, double span2, double span3, double span4, double span5, double span6)
            : base(first, second, order, lower, upper, rank)
		{
			_span1 = span1;
			_span2 = span2;
			_span3 = span3;
			_span4 = span4;
			_span5 = span5;
			_span6 = span6;
        }
	}
}
