using App.Contracts3;

namespace Diagram.Model {
		/// <summary>
		/// A single measured value; IsValid starts false, so a new reading is not marked valid
		/// until set.
		/// </summary>
		public partial class Reading : EntityBase {
				public virtual double Value { get; set; } = 0;
				public virtual bool IsValid { get; set; } = false;
				// IsValid under the name the label test reads it by (the layout sets it from the tag
				// type's enabled flag).
				public virtual bool IsEnabled { get => IsValid; set => IsValid = value; }
				public virtual SharedKindP Kind { get; set; } = SharedKindP.Kind0;
		}
}
