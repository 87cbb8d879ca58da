/*
 * Holds two integer margin settings as an IRecord, with defaults 2 and 15.
 */
using App.Contracts3;

namespace Configuration2 {
		public partial class MarginOptions : IRecord {
				public virtual int Depth { get; set; } = 2;
				public virtual int BorderWidth { get; set; } = 15;
		}
}
