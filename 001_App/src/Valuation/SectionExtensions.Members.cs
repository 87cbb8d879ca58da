using Models;

namespace Valuation
{
	public static partial class SectionExtensions
    {
		private sealed partial class DelegateCache
		{
			// A load list has a value when it is there at all; FilterActiveLoads drops null lists
			// before the duplicate comparison.
			internal bool HasValue(EntryList k) => k != null;
		}
    }
}
