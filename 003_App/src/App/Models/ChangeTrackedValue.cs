/*
 * Holds an on/off state that remembers its starting setting and flags IsModified when the state
 * moves away from it. The other values are stored without change notification.
 */
using System;
using Contouring.Text;

namespace App.Models
{
    public class ChangeTrackedValue : NotifyBase
    {
        private bool selected = false;
        private bool enabled = false;
        private bool changed = false;
        private Type type;
        private object temp;
        private object value;
        private int sum;
        private int count;

        public bool InitialState
        { set { selected = value;  enabled = value; } }
        public bool State
        { get { return enabled; } set { enabled = value; IsModified = (value == selected) ? false : true;  OnPropertyChanged(StringTable.Text640()); } }
        public bool IsModified
        { get { return changed; } set { changed = value; } }

        public Type DataType { get { return type; } set { type = value; } }
        public object OriginalValue { get { return value; } set { this.value = value; } }
        public object CurrentValue { get { return temp; } set { temp = value; } }
        public int Depth { get { return sum; } set { sum = value; } }
        public int Order { get{ return count; } set { count = value; } }
    }
}
