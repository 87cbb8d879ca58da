/*
 * Holds a title and a subtitle, each filled at construction by its own call to
 * StringTable.TextEntry10.
 */
using ModelBases;

namespace App.Models
{
    public class LabelPair : IConfigurable, IEntity
    {
        public virtual string Title { get; set; } = App.Resources.StringTable.TextEntry10();

        public virtual string Subtitle { get; set; } = App.Resources.StringTable.TextEntry10();

        public LabelPair ()
        {
        }
    }
}
