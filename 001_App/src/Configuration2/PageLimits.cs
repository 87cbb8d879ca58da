/*
 * Holds width and height bounds plus step, padding, spacing, column and margin values as an
 * EntityBase; defaults give a 50 to 300 width range and a 10 to 60 height range.
 */
using App.Contracts3;

namespace Configuration2 {
		public class PageLimits : EntityBase {
				public virtual int MaxWidth { get; set; } = 300;
				public virtual int MinWidth { get; set; } = 50;
				public virtual int MaxHeight { get; set; } = 60;
				public virtual int MinHeight { get; set; } = 10;
				public virtual int StepX { get; set; } = 1;
				public virtual int StepY { get; set; } = 1;
				public virtual int Padding { get; set; } = 10;
				public virtual int Spacing { get; set; } = 3;
				public virtual int Columns { get; set; } = 1;
				public virtual int Margin { get; set; } = 10;
		}
}
