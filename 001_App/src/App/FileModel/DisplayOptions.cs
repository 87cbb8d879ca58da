/*
 * Four display switches kept on a ToggleState base, where only ShowDates starts turned on.
 */
using App.Binding;

namespace App.FileModel
{
    public class DisplayOptions : ToggleState
    {
        public bool ShowNames { get; set; } = false;
        public bool ShowDates { get; set; } = true;
        public bool ShowSizes { get; set; } = false;
        public bool ShowIcons { get; set; } = false;
    }
}
