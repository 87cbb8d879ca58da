/*
 * Holds an untyped payload, a list of ObjectBox wrappers and a name, exposed through INameSource
 * by Description and Name7.
 */
using MongoDB.Bson;

using System.Collections.Generic;

namespace Models2
{
    public class ObjectListItem : App.Contracts3.EntityBase, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object payload;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ObjectBox> boxes = new List<ObjectBox>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;


        public virtual object Payload
        {
            get => payload;
            set => payload = value;
        }

        public virtual List<ObjectBox> Boxes
        {
            get => boxes;
            set => boxes = value;
        }

        public virtual string Name7
        {
            get => name;
            set => name = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Description; set => Description = value; }
        string INameSource.SecondaryName { get => Name7; set => Name7 = value; }
    }
}
