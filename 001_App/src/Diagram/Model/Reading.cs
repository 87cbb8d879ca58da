using App.Contracts3;

namespace Diagram.Model {
		/// <summary>
		/// A single measured value; IsValid starts false, so a new reading is not marked valid
		/// until set.
		/// </summary>
		public class Reading : EntityBase {
				public virtual double Value { get; set; } = 0;
				public virtual bool IsValid { get; set; } = false;
				public virtual SharedKindP Kind { get; set; } = SharedKindP.Kind0;
		}
}
