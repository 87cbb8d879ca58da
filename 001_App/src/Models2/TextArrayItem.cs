/*
 * Adds a Lines array, null until set, to TextItem, keeping its Title-based name mapping.
 */
using MongoDB.Bson;

namespace Models2
{
    public class TextArrayItem : TextItem, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string[] lines = null;

        public virtual string[] Lines
        {
            get => lines;
            set => lines = value;
        }
    }
}
