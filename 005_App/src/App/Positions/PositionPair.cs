/*
 * Serializable struct with integer X, Y and Z, start and end ScreenPoints, and a ScreenRect
 * anchor.
 */
using System;

namespace App.Positions
{
    [Serializable]
    public struct PositionPair
    {
        public int X;
        public int Y;
        public int Z;
        public ScreenPoint Start;
        public ScreenPoint End;
        public ScreenRect Anchor;
    }
}
