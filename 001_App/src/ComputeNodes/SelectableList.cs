/*
 * Abstract node that holds a list of objects, each paired by position with a name from
 * GetItemNames. ShowContextMenu builds a menu from these pairs on first use. Picking an entry
 * raises the selection-changed event with that item's index. Run returns the item at a given
 * index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using App.Queries;
using App.CheckMenus;


namespace ComputeNodes
{
    public abstract class SelectableList : NodeBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<int> selectionChanged;

        public abstract List<string> GetItemNames();


        /// <summary>
        /// Retries until no other thread has swapped the delegate between the read and the write.
        /// CompareExchange returns the value it found, and a mismatch means the combine is redone
        /// on the newer list.
        /// </summary>
        public void AddSelectionChanged(EventHandler<int> value)
        {
            EventHandler<int> eventHandler = selectionChanged;
            EventHandler<int> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<int> combined = (EventHandler<int>)Delegate.Combine(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref selectionChanged, combined, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Same retry loop as AddSelectionChanged, but it removes value instead.
        /// </summary>
        public void RemoveSelectionChanged(EventHandler<int> value)
        {
            EventHandler<int> eventHandler = selectionChanged;
            EventHandler<int> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<int> remaining = (EventHandler<int>)Delegate.Remove(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref selectionChanged, remaining, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }


        public List<object> Items
        {
            get
            {
                return items;
            }
            protected set
            {
                items = value;
            }
        }


        /// <summary>
        /// With setPropGridVal the value also becomes origin. With execEV_AND_Rechanges a change is
        /// raised carrying a South section that names this node.
        /// </summary>
        public override void SetTarget(object Value, bool execEV_AND_Rechanges = true, bool setPropGridVal = true)
        {
            if (setPropGridVal) origin = Value;
            Target = Value;
            UpdateIdentity();
            if (execEV_AND_Rechanges)
            {
                OnChanged(new Section() { Parent = new NamedItem(){Description = Name, Key = Signature}, Layout = Direction.South });
            }
        }

        /// <summary>
        /// A count other than one, or an index outside 0..Items.Count-1, gives null; index 3 on a
        /// 3-item list is one case. An argument that is not a boxed int throws at the cast.
        /// </summary>
        public override object Run(List<object> Args)
        {

            if (Args.Count != 1) { return null; }
            else
            {
                var arg = (int)Args[0];
                if (arg >= 0 && arg < Items.Count) return Items[arg];
                else return null;
            }
        }

        public override void ShowContextMenu(object GcontextInTheCollection)
        {
            base.ShowContextMenu(GcontextInTheCollection);
            if (Target != null)
            {
                // The menu is built once from a snapshot list and cached, so later changes to
                // Items do not reach it.
                if (menuNotifier == null)
                    BuildMenu();


                menuNotifier.Notify(GcontextInTheCollection);
            }
        }



        #region RandNumTypePropHelpers
        void BuildMenu()
        {
            // Zip stops at the shorter sequence, so items without a matching name get no menu
            // entry.
            var lst = Items.Zip(GetItemNames(), (x, y) => new ImageItem() { Payload = x, Label = y }).ToList();

            var menu = new ToolStripMenuBuilder(lst, null);

            menu.AddListener(OnItemPicked);

            menuNotifier = menu;
        }

        void OnItemPicked(object sender, object e)
        {
          
                // IndexOf returns the first equal item's index, so duplicates report the earliest
                // position, and an unknown item gives -1.
                selectionChanged?.Invoke(this, Items.IndexOf(e));
        }
        #endregion
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<object> items = new List<object>();


        INotifier menuNotifier = null;

    }
}
