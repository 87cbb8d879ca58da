/*
 * Describes a measured quantity with a name, a unit, a data source and optional minimum and
 * maximum bounds.
 */
using System;

namespace App.Measures
{
	public class Measurement : App.Core.EntityBase
	{
		public override String Name
		{
			get
			{
				return name;
			}

			set
			{
				name = value;
			}
		}
		private String name = Contouring.Text.StringTable.GetString1();

		/// <summary>
		/// NaN marks an unset bound. Every comparison with NaN is false, so callers must test
		/// double.IsNaN instead of comparing.
		/// </summary>
		private double minimum = System.Double.NaN;
		public virtual Charts.Models.Unit Unit
		{
			get
			{
				return unit;
			}

			set
			{
				unit = value;
			}
		}
		private Charts.Models.Unit unit;
		public virtual System.Double Minimum
		{
			get
			{
				return minimum;
			}

			set
			{
				minimum = value;
			}
		}
		private DataSource source;
		public virtual System.Double Maximum
		{
			get
			{
				return maximum;
			}

			set
			{
				maximum = value;
			}
		}
		private double maximum = System.Double.NaN;
		public virtual DataSource Source
		{
			get
			{
				return source;
			}

			set
			{
				source = value;
			}
		}
	}
}
