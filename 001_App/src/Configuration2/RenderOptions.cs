using System.Collections.Generic;
using App.Contracts3;
using Diagram.Model;

namespace Configuration2 {
		/// <summary>
		/// Width starts as NaN and Floor as -1, values that are never set by default; the
		/// tolerances below are small fractions.
		/// </summary>
		public partial class RenderOptions : EntityBase, IMeasurable {
				/// <summary>
				/// Starts empty, so a new instance has no readings.
				/// </summary>
				public virtual List<Reading> Segments { get; set; } = new List<Reading>();
				public virtual double Width { get; set; } = double.NaN;
				// The leader end rule reads the same angle (0 or 90) as Rotation that the tag grouping keys non-cell nodes by (Width).
				public virtual double Floor { get; set; } = -1;
				public virtual bool IsVisible { get; set; } = false;
				public virtual bool IsLocked { get; set; } = false;
				public virtual bool IsLabelVisible { get; set; } = false;
				public virtual bool IsLegendVisible { get; set; } = false;
				public virtual double Depth { get; set; } = 0.002;
				public virtual bool IsSelected { get; set; } = false;
				public virtual double Height { get; set; } = 0.001;
				public virtual double Precision { get; set; } = 0.002;
				public virtual double Epsilon { get; set; } = 0.005;
				public virtual double Smoothing { get; set; } = 0.02;
		}
}
