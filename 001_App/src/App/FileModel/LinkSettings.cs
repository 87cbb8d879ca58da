/*
 * A label, a value and a visibility flag, exposed to INamedSource as Title, Description and
 * IsActive. Unlike the source and target settings, it starts hidden.
 */
using App.Binding;
using App.Contracts3;

namespace App.FileModel
{
    public class LinkSettings : INamedSource, DataNode, IRecord
    {
        public string Label { get; set; }
        public string Value { get; set; }
        public bool Visible { get; set; } = false;
        string INamedSource.Title { get => Label; set => Label = value; }
        string INamedSource.Description { get => Value; set => Value = value; }
        bool INamedSource.IsActive { get => Visible; set => Visible = value; }
    }
}
