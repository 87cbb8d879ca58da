// What a pick in an auto-complete pop-up (AutoCompleteBase) hands on: the entry's item type, its
// resolved path and the pop-up's position.
using System;
using Geometry;

namespace App.ActivityReport
{
    public class ItemSelectedArgs : EventArgs
    {
        public Type ItemType { get; set; }

        public string Path { get; set; }

        public Point2 Position { get; set; }
    }
}
