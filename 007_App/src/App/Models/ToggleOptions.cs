/*
 * Holds three flags and a label. All the flags start false, and the label is filled from
 * StringTable.TextEntry10 when an instance is created.
 */
using ModelBases;

namespace App.Models
{
    public class ToggleOptions : IConfigurable, IEntity
    {
        public virtual bool IsEnabled { get; set; } = false;

        public virtual bool IsVisible { get; set; } = false;

        public virtual string Label { get; set; } = App.Resources.StringTable.TextEntry10();

        public virtual bool IsLocked { get; set; } = false;

        public ToggleOptions ()
        {
        }
    }
}
