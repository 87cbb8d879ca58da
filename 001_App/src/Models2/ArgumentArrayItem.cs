/*
 * Adds an Arguments array, null until set, to the text-list record; its name mapping comes from
 * TextListItem.
 */
using MongoDB.Bson;

namespace Models2
{
    public class ArgumentArrayItem : TextListItem, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string[] arguments = null;

        public virtual string[] Arguments
        {
            get => arguments;
            set => arguments = value;
        }
    }
}
