/*
 * A ToggleState that carries one Enabled switch, which starts off.
 */
using App.Binding;

namespace App.FileModel
{
    public class FlagOptions : ToggleState
    {
        public bool Enabled { get; set; } = false;
    }
}
