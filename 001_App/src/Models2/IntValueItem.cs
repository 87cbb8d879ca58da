/*
 * Stores a single integer with its own description text, kept apart from the inherited
 * Description.
 */
using MongoDB.Bson;

using static Resources.StringTable;

namespace Models2
{
    public class IntValueItem : App.Contracts3.EntityBase, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int number = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description = Text010();

        public virtual int Number
        {
            get => number;
            set => number = value;
        }

        public virtual string Description6
        {
            get => description;
            set => description = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Description; set => Description = value; }
        /// <summary>
        /// Description6 wraps the private description field, so PrimaryName and SecondaryName reach
        /// two different strings even though both are descriptions.
        /// </summary>
        string INameSource.SecondaryName { get => Description6; set => Description6 = value; }
    }
}
