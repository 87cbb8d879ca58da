/*
 * Wraps one Layer value for selection lists, pairing it with a display name that is computed once
 * in the constructor and a settable enabled flag that starts as false.
 */
using System.Diagnostics;
using Diagnostics;
using Model.Options;

namespace ElementSelection
{
    public class EnumOption
    {
        public Layer EnumValue
        {
            get
            {
                return this.enumValue;
            }
        }

        public string EnumName
        {
            get
            {
                return this.enumName;
            }
        }

        public bool IsEnabled
        {
            get => this.isEnabled;
            set => this.isEnabled = value;
        }

        public EnumOption(Layer layer)
        {
            this.enumValue = layer;
            // Both fields are readonly, so a later change to the display-name logic does not reach
            // an existing option; a new EnumOption must be created instead.
            this.enumName = MemberExtensions.ToEnumDisplayName(layer, false);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Layer enumValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string enumName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;
    }
}
