/*
 * Tags a sequence of items under a resolved scope and reports whether every item came back tagged.
 * FilterItems copies the connection context, resolves the record scope and turns tracking on. It
 * then applies the tags, turns tracking off, and returns the tagged list paired with a
 * completeness flag. When a run is not confirmed, ConfirmInputs clears that flag on the pending
 * result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Configuration;
using App.Core;
using App.Tagging;
using Ui.Binding;
using Contouring.Text;
using static MenuPlugins.Diagnostics2;

namespace MenuPlugins
{
    public partial class CountMatchFilter : ComponentBase
    {
        private Guid id;
        private string category;

        public override Bitmap Icon { get => icon; protected set => icon = value; }
        public override Guid Id { get => id; protected set => id = value; }
        public override string Category { get => category; protected set => category = value; }

        protected override bool ConfirmInputs(List<object> inputs, ref dynamic result)
        {
            bool confirmed = (bool)inputs.Last();
            // Only a Pair result is changed: its list is kept and only Second becomes false, and
            // only when outputs are wired.
            if (confirmed == false && outputInvokers.Count > 0) if (result is Pair<List<object>, bool> trueFalseOOP) trueFalseOOP.Second = false;
            return confirmed;
        }

        public static Pair<List<object>, bool> FilterItems(TagEntityBase source
            , IEnumerable<object> items
            , string fieldName = ""
            , Scope recordOption =  Scope.av
            , ConnectionOptions options = null
            , bool run = false)
        {

            // This is the default result, an empty list with false. It is returned as is when run
            // is false or when any step before tagging fails.
            var trueFalseOOP = AssemblyLoader.xb2439bcb8dee14b6(new List<object>(), false);
            if (run == false) return trueFalseOOP;
            ConnectionOptions context;
            if (!source.TryCopyContext(options, out context)) {
                Logger.LogError(StringTable.aVd());
                return trueFalseOOP;
            }
            // Seeded with the requested scope, then overwritten by whatever TryResolveSettings
            // writes to its out parameter.
            Scope resolvedScope = recordOption;
            if (!source.TryResolveSettings(recordOption, out resolvedScope)) {
                Logger.LogError(StringTable.aVK());
                return trueFalseOOP;
            }
            if (!source.EnableTracking(items, fieldName, resolvedScope, context)) {
                Logger.LogError(StringTable.aVk());
                return trueFalseOOP;
            }
            List<object> tagged = source.ApplyTags(items, fieldName, resolvedScope, context);
            // Tracking is switched off after tagging. A failure here only warns, and the tagged
            // list is still returned.
            if (!source.DisableTracking(items, fieldName, resolvedScope, context))
                Logger.LogWarning(StringTable.aVL());
            List<object> result = tagged;
            // The flag compares counts: 5 items in and 5 tagged gives true, while 5 in and 3
            // tagged gives false. Note that items is enumerated again here.
            return AssemblyLoader.xb2439bcb8dee14b6(tagged, items?.Count() == result?.Count());
        }
    }
}
