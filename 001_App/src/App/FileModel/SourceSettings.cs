/*
 * A label, a value and a visibility flag back INamedSource's Title, Description and IsActive,
 * starting visible. A separate Locked flag outside that interface starts off.
 */
using App.Binding;
using App.Contracts3;

namespace App.FileModel
{
    public class SourceSettings : INamedSource, DataNode, IRecord
    {
        public string Label { get; set; }
        public string Value { get; set; }
        public bool Visible { get; set; } = true;
        string INamedSource.Title { get => Label; set => Label = value; }
        string INamedSource.Description { get => Value; set => Value = value; }
        bool INamedSource.IsActive { get => Visible; set => Visible = value; }
        public bool Locked { get; set; } = false;
    }
}
