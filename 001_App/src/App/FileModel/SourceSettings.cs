using App.Binding;
using App.Contracts3;

namespace App.FileModel
{
    /// <summary>
    /// Bindable label/value record. It is visible and unlocked by default.
    /// </summary>
    public class SourceSettings : INamedSource, DataNode, IRecord
    {
        public string Label { get; set; }
        public string Value { get; set; }
        public bool Visible { get; set; } = true;
        public bool Locked { get; set; } = false;
    }
}
