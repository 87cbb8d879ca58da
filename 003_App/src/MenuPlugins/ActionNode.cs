/*
 * Runs a merge-count check between a source and a target tagged entity for a plugin node.
 * TryExecute turns the input value into a component, builds two connection contexts, switches a
 * merge flag on, asks whether the counts match, and then switches the flag off again. If any step
 * before the check fails, it logs an error and returns false. ConfirmInputs treats the trailing
 * input as the confirmation flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Configuration;
using App.Tagging;
using Ui.Binding;
using Contouring.Text;
using static MenuPlugins.Diagnostics2;

namespace MenuPlugins
{
    public partial class ActionNode : ComponentBase
    {
        private Guid id;
        private string category;

        public override Bitmap Icon { get => icon; protected set => icon = value; }
        public override Guid Id { get => id; protected set => id = value; }
        public override string Category { get => category; protected set => category = value; }

        protected override bool ConfirmInputs(List<object> inputs, ref dynamic result)
        {
            // The last input must be a boxed bool. An empty list or any other type throws here.
            bool confirmed = (bool)inputs.Last();
            // An unconfirmed call forces the pending result to false, but only when outputs are
            // wired.
            if (!confirmed && outputInvokers.Count > 0) result = false;
            return confirmed;
        }

        public static bool TryExecute(TagEntityBase source
            , TagEntityBase target
            , dynamic value = null
            , S mode = S.aS
            , ConnectionOptions tagOptions = null
            , Scope scope = Scope.av
            , ConnectionOptions elementOptions = null
            , bool run = false)
        {
            // With run false the source is never touched, so the merge flag is never set.
            if (run==false) return false;
            SettingBases.ComponentBase component;
            if (!source.TryConvertToTag(value, out component))
            {
                Logger.LogError(StringTable.aVf());
                return false;
            }
            ConnectionOptions tag;
            if (!source.TryEnsureContext(tagOptions, out tag))
            {
                Logger.LogError(StringTable.aVG());
                return false;
            }
            ConnectionOptions element;
            if (!source.TryCopyContext(elementOptions, out element)) {
                Logger.LogError(StringTable.aVg());
                return false;
            }
            if (!source.EnableMergeFlag(target, component, mode, tag, scope, element)) {
                Logger.LogError(StringTable.aVH());
                return false;
            }
            // HasMatchingCount runs while the flag set above is on, with the same six arguments
            // used to enable and disable it.
            bool matched = source.HasMatchingCount(target, component, mode, tag, scope, element);
            // The flag is turned off whatever the check returned. A failure here only warns and
            // leaves matched unchanged.
            if (!source.DisableMergeFlag(target, component, mode, tag, scope, element))Logger.LogWarning(StringTable.aVh());
            return matched;
        }
    }
}
