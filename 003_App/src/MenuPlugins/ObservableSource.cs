/*
 * Runs tagged-item queries for a plugin node and refreshes the node when its input entity changes.
 * InvokeTarget subscribes to the first input entity's change event once per new instance id, then
 * delegates to the base. OnEntityChanged turns each change into a refresh. QueryItems converts the
 * value to a component, ensures a context and enables auto-tagging on insert. It then reads the
 * tagged items and disables auto-tagging again.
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
   
    public partial class ObservableSource : ComponentBase
    {
        private Guid id;
        private string category;
        /// <summary>
        /// Id of the last entity subscribed to. Only the most recent id is kept, so going back to
        /// an earlier entity subscribes to it again.
        /// </summary>
        private Guid lastInstanceId;

        public override Bitmap Icon { get => icon; protected set => icon = value; }
        public override Guid Id { get => id; protected set => id = value; }
        public override string Category { get => category; protected set => category = value; }

        public override dynamic InvokeTarget(List<dynamic> inputs)
        {
            // Only the first input is inspected, and only when it is a TagEntityBase.
            if (inputs.Count > 0 && inputs[0] is TagEntityBase)
            {
                TagEntityBase entity = inputs[0] as TagEntityBase;
                Guid instanceId = entity.InstanceId;
                // Repeated calls with the same entity skip AddChanged, so its handler is not added
                // on every call.
                if (instanceId != lastInstanceId) {
                    lastInstanceId = instanceId;
                    entity.AddChanged(OnEntityChanged);
                }
            }

            return base.InvokeTarget(inputs);
        }

        /// <summary>
        /// The last input is the confirmation bool, and the pending result is not altered here.
        /// </summary>
        protected override bool ConfirmInputs(List<object> inputs, ref dynamic result) => (bool)inputs.Last();

        public static IEnumerable<dynamic> QueryItems(TagEntityBase source
            , dynamic value = null
            , S mode = S.aS
            , ConnectionOptions options = null
            , bool run = false)
        {
            // Not running returns an empty list, while each failed step below returns null, so
            // callers must handle both.
            if (run == false) return new List<dynamic>();
            SettingBases.ComponentBase component;
            if (!source.TryConvertToTag(value, out component)) {
                Logger.LogError(StringTable.aVf());
                return null;
            }
            ConnectionOptions context;
            if (!source.TryEnsureContext(options, out context)) {
                Logger.LogError(StringTable.aVd());
                return null;
            }
            if (!source.EnableAutoTagOnInsert(component, mode, context)) {
                Logger.LogError(StringTable.aVi());
                return null;
            }
            IEnumerable<dynamic> items = source.GetTaggedItems(component, mode, context);
            // Auto-tagging is turned off after reading. A failure here only warns, and the items
            // are still returned.
            if (!source.DisableAutoTagOnInsert(component, mode, context))Logger.LogWarning(StringTable.aVJ());
            return items;
        }

        /// <summary>
        /// The sender is not checked, so a change on any subscribed entity raises a refresh.
        /// </summary>
        private void OnEntityChanged(object sender, System.EventArgs e) => RaiseRefreshed();
    }
}
