/*
 * Two inclusion switches on a ToggleState base, both starting off.
 */
using App.Binding;

namespace App.FileModel
{
    public class FilterOptions : ToggleState
    {
        public bool IncludeFiles { get; set; } = false;
        public bool IncludeFolders { get; set; } = false;
    }
}
