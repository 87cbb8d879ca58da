/*
 * Extends OptionsBase with line drawing settings; Tension and Opacity both start at 0.015, and
 * Style starts at SharedKindM.Kind0.
 */
using Diagram.Model;

namespace Configuration2 {
		public class LineOptions : OptionsBase {
				public virtual bool IsEnabled { get; set; } = true;
				public virtual bool IsSmooth { get; set; } = false;
				public virtual double Tension { get; set; } = 0.015;
				public virtual bool IsFilled { get; set; } = false;
				public virtual double Opacity { get; set; } = 0.015;
				public virtual SharedKindM Style { get; set; } = SharedKindM.Kind0;
		}
}
