using App.Binding;
using App.Contracts3;

namespace App.FileModel
{
    /// <summary>
    /// Same shape as SourceSettings, with the same visible and unlocked defaults.
    /// </summary>
    public class TargetSettings : INamedSource, DataNode, IRecord
    {
        public string Label { get; set; }
        public string Value { get; set; }
        public bool Visible { get; set; } = true;
        public bool Locked { get; set; } = false;
    }
}
