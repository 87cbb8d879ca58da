// The usage log's change notice, a column of a generated row type, and an entry of the plug-in menu
// (type, icon, display name, path, key).
using System;
using System.Drawing;
using Core;

namespace Documents
{
    public interface IDocumentBase { }

    /// <summary>Asks the usage log's listeners for the first file name of an item; they answer in FirstRevitFileName.</summary>
    public class LogEventArgs : EventArgs
    {
        public string SourceRevitFileName { get; set; }

        public string Category { get; set; }

        public Guid Id { get; set; }

        public string Kind { get; set; }

        public object Payload { get; set; }

        public string ParsedMember { get; set; }

        public string El { get; set; }

        public string FirstRevitFileName { get; set; }
    }

    /// <summary>A member of a generated row type: its name (ItemKey) and its type.</summary>
    public class ColumnSpec : IDescribable
    {
        public string ItemKey { get; set; }

        public Type MemberType { get; set; }
    }

    /// <summary>An entry of the plug-in menu: item type, icon, dotted display name, target (path, method or type) and detail (key).</summary>
    public class MenuEntry : IDescribable
    {
        public Type ItemType { get; set; }

        public Image Icon { get; set; }

        public string DisplayName { get; set; }

        public object Target { get; set; }

        public string Detail { get; set; }
    }
}
