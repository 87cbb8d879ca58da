/*
 * Counts the tagged items for one component value. CountItems converts the value to a component,
 * normalizes the connection context and enables deletes. It then counts and disables deletes
 * again. It returns 0 when run is false and after each failed step, so only the log records which
 * step failed.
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
    public partial class CountOperation : ComponentBase
    {
        private Guid id;
        private string category;

        public override Bitmap Icon { get => icon; protected set => icon = value; }
        public override Guid Id { get => id; protected set => id = value; }
        public override string Category { get => category; protected set => category = value; }

        /// <summary>
        /// The trailing input must be a bool. Unlike the other nodes, this one leaves the pending
        /// result untouched when the flag is false.
        /// </summary>
        protected override bool ConfirmInputs(List<object> inputs, ref dynamic result) => (bool)inputs.Last();

        public static int CountItems(TagEntityBase source
            , dynamic value = null
            , ConnectionOptions options = null
            , bool run = false)
        {
            if (run==false)return 0;
            SettingBases.ComponentBase component;
            if (!source.TryConvertObjectToTag(value, out component))
            {
                Logger.LogError(StringTable.aVf());
                return 0;
            }
            ConnectionOptions context;
            if (!source.TryNormalizeContext(options, out context))
            {
                Logger.LogError(StringTable.aVd());
                return 0;
            }
            if (!source.EnableDeletes(component, context))
            {
                Logger.LogError(StringTable.aVM());
                return 0;
            }
            var count = source.CountTagged(component, context);
            // Deletes are disabled right after counting. A failure here only warns, and the count
            // already taken is still returned.
            if (!source.DisableDeletes(component, context))Logger.LogWarning(StringTable.aVm());
            return count;
        }
    }
}
