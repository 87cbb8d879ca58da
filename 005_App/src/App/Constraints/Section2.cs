/*
 * Defines two plain records: Section2, which carries a title and a List of Item, and Item, which
 * carries a title, a numeric weight and a Label2 parent. Both override Title from RecordBase with
 * a backing field initialised by calling StringTable.Text9(), so each new instance takes its
 * default title from that call.
 */
using Annotations;
using App.Strings;

namespace App.Constraints
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class Section2 : Core.RecordBase
    {
        public override string Title
        {
            get => title;
            set => title = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string title = StringTable.Text9();

        public virtual List<Item> Items
        {
            get => items;
            set => items = value;
        }

        /// <summary>
        /// Items starts empty; nothing here links an Item in this list to that Item's Parent, so
        /// the two are set independently.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Item> items = new List<Item>();
    }

    public class Item : Core.RecordBase
    {
        public override string Title
        {
            get => title;
            set => title = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string title = StringTable.Text9();

        [Input]
        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }

        /// <summary>
        /// Weight defaults to 0 and has no range check, so negative values are stored as given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double weight = 0;

        public virtual Label2 Parent
        {
            get => parent;
            set => parent = value;
        }

        /// <summary>
        /// Parent is null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Label2 parent = null;
    }
}
