using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Licensing;

namespace Sessions
{
    /// <summary>
    /// The notices the user chose not to see again, per licence context, for the rest of the session
    /// (the tagging tool's registry; the align-tags hints keep theirs in
    /// Fentetor.Hints.WindowRegistry).
    /// </summary>
    public static partial class WindowRegistry
    {
        private static readonly ConditionalWeakTable<LicensedCommandBase, HashSet<string>> suppressed = new ConditionalWeakTable<LicensedCommandBase, HashSet<string>>();

        public static bool IsSuppressed(LicensedCommandBase context, string key) => context != null && suppressed.GetOrCreateValue(context).Contains(key);

        public static void Suppress(LicensedCommandBase context, string key)
        {
            if (context != null) suppressed.GetOrCreateValue(context).Add(key);
        }
    }
}
