/*
 * Adds nothing to OptionsBase, so each instance carries only its Render options.
 */
namespace Configuration2 {
		public class DefaultOptions : OptionsBase {
		}
}
