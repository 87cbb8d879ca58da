/*
 * Two ToggleState switches for hidden and system items, both off initially.
 */
using App.Binding;

namespace App.FileModel
{
    public class ViewOptions : ToggleState
    {
        public bool ShowHidden { get; set; } = false;
        public bool ShowSystem { get; set; } = false;
    }
}
