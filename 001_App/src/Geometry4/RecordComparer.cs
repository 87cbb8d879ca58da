/*
 * Gives value equality for two style types: BorderStyle2 by description plus per-side styles and
 * widths, and AxisStyle by description plus its line, tick, grid, label, border and fill styles
 * and its range and spacing settings. Both hash on Description alone, so records that differ only
 * in other fields share a hash and are told apart by Equals.
 */
using System.Collections.Generic;
using App.Styling;


namespace Geometry4
{
	public class RecordComparer : IEqualityComparer<BorderStyle2>
	{
		public bool Equals(BorderStyle2 p1, BorderStyle2 p2)
		{
			if (ReferenceEquals(p1, p2))
				return true;
			else if (p1 == null || p2 == null)
				return false;

			else if (p1.Description == p2.Description &&
				p1.TopStyle == p2.TopStyle &&
				p1.RightStyle == p2.RightStyle &&
				p1.BottomStyle == p2.BottomStyle &&
				p1.LeftStyle == p2.LeftStyle &&
				p1.TopWidth == p2.TopWidth &&
				p1.RightWidth == p2.RightWidth &&
				p1.BottomWidth == p2.BottomWidth &&
				p1.LeftWidth == p2.LeftWidth)
			{
				return true;
			}
			return false;
		}

		public int GetHashCode(BorderStyle2 p)
		{
			if (p == null)
				return 0;

			// Casting to object makes this a reference null check that skips any overloaded == on
			// the Description type; a null Description hashes to 0.
			return (object)p.Description == null ? 0 : p.Description.GetHashCode();
		}
	}

	public class ExtendedRecordComparer : IEqualityComparer<AxisStyle>
	{
		public bool Equals(AxisStyle p1, AxisStyle p2)
		{
			if (ReferenceEquals(p1, p2))
				return true;
			else if (p1 == null || p2 == null)
				return false;

			else if (p1.Description == p2.Description &&
				 p1.LineStyle == p2.LineStyle &&
				 p1.TickStyle == p2.TickStyle &&
				 p1.GridStyle == p2.GridStyle &&
				 p1.LabelStyle == p2.LabelStyle &&
				 p1.BorderStyle == p2.BorderStyle &&
				 p1.FillStyle == p2.FillStyle &&
				 p1.Minimum == p2.Minimum &&
				 p1.Maximum == p2.Maximum &&
				 p1.Interval == p2.Interval &&
				 p1.MinorInterval == p2.MinorInterval &&
				 p1.MajorInterval == p2.MajorInterval &&
				 p1.Spacing == p2.Spacing)
			{
				return true;
			}
			return false;
		}

		public int GetHashCode(AxisStyle p)
		{
			if (p == null)
				return 0;

			return (object)p.Description == null ? 0 : p.Description.GetHashCode();
		}
	}
}
