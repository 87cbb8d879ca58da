// What a pick in an auto-complete pop-up (AutoCompleteBase) hands on: the entry's item type, its
// resolved path and the pop-up's position.
using System;
using Geometry;

namespace App.ActivityReport
{
    public class Nt : EventArgs
    {
        public Type DQU { get; set; }

        public string DQu { get; set; }

        public Point2 DQV { get; set; }
    }
}
