using System.ComponentModel;
using System.Diagnostics;

using Resources;

namespace App.Models
{
    /// <summary>
    /// Description and IsDefault raise no change notification, so they are meant to be set before
    /// binding.
    /// </summary>
    public class SettingItem : ObservableBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;

        /// <summary>
        /// Иконка для отображения в SAPR
        /// </summary>
        public string Description { get => description; set => description = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isDefault;

        /// <summary>
        /// Требуется только для отображения, не требуется при обработке в SAPR
        /// </summary>
        public bool IsDefault { get => isDefault; set => isDefault = value; }
    }
}
