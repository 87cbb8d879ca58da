/*
 * Holds header, footer, caption and tooltip text. Each property initializer calls
 * StringTable.TextEntry10 separately, so every new instance makes four calls before its
 * constructor body runs.
 */
using ModelBases;

namespace App.Models
{
    public class TextTemplates : IConfigurable, IEntity
    {
        public virtual string Header { get; set; } = App.Resources.StringTable.TextEntry10();

        public virtual string Footer { get; set; } = App.Resources.StringTable.TextEntry10();

        public virtual string Caption { get; set; } = App.Resources.StringTable.TextEntry10();

        public virtual string Tooltip { get; set; } = App.Resources.StringTable.TextEntry10();

        public TextTemplates ()
        {
        }
    }
}
