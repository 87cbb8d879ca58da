/*
 * Keeps a small settings set: an on/off flag that starts false, a label fetched once from
 * App.Resources.StringTable.TextEntry10 when the object is built, and a list of tag strings.
 */
namespace App.Models
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class SettingsBundle : IConfigurable, IEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label = App.Resources.StringTable.TextEntry10();

        /// <summary>
        /// Each bundle gets its own empty list; the Tags getter hands out this live list, so adding
        /// to it changes the bundle, and the setter keeps the caller's list without copying it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> tags = new List<string>(); 
        public virtual bool IsEnabled
        {
            get
            {
                return isEnabled; 
            }

            set
            {
                isEnabled = value; 
            }
        }
        
        public virtual string Label
        {
            get
            {
                return label; 
            }

            set
            {
                label = value; 
            }
        }
        
        public virtual List<string> Tags
        {
            get
            {
                return tags; 
            }

            set
            {
                tags = value; 
            }
        }
        public SettingsBundle()
        {
        }
    }
}
