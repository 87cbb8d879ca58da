/*
 * Holds a record entry's pattern, replacement and description strings plus a message kind. Each
 * value sits in a private field behind a plain get/set property that does no checking.
 */
namespace App.Models2
{
    public class AccessRule : Records.RecordEntry
    {
        /// <summary>
        /// Each of the three string fields starts from the value StringTable.GetString1 returns,
        /// not from null.
        /// </summary>
        private string _pattern = Contouring.Text.StringTable.GetString1();
        private string _replacement = Contouring.Text.StringTable.GetString1();
        private string _description = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// Data starts at MessageKind.ax until it is set. Because Data overrides the RecordEntry
        /// member, code that holds this object as a RecordEntry reads and writes this field.
        /// </summary>
        private Records.MessageKind _data = Records.MessageKind.ax;

        public virtual string Pattern
        {
            get => _pattern;
            set => _pattern = value;
        }

        public virtual string Replacement
        {
            get => _replacement;
            set => _replacement = value;
        }

        public virtual string Description
        {
            get => _description;
            set => _description = value;
        }

        public override Records.MessageKind Data
        {
            get => _data;
            set => _data = value;
        }
    }
}
