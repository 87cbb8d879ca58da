/*
 * Extends OptionsBase with one highlight flag, which starts false.
 */
namespace Configuration2 {
		public class FlagOptions : OptionsBase {
				public virtual bool IsHighlighted { get; set; } = false;
		}
}
