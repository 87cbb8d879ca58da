using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Fentetor.Hints
{
    /// <summary>
    /// The hints the user chose not to see again, per running application, for the rest of the
    /// session.
    /// </summary>
    public static class WindowRegistry
    {
        private static readonly ConditionalWeakTable<Fentetor.App, HashSet<string>> hidden = new ConditionalWeakTable<Fentetor.App, HashSet<string>>();

        public static bool IsHidden(Fentetor.App app, string key) => hidden.GetOrCreateValue(app).Contains(key);

        public static void Hide(Fentetor.App app, string key) => hidden.GetOrCreateValue(app).Add(key);
    }
}
