/*
 * Wraps one settable Segment under the name Cursor. It is created at construction and stays
 * non-null until the setter assigns null.
 */
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;
using App.Interfaces;

namespace App.Wrappers
{
    public class CursorWrapper : IAnchored, IValued
    {
        private Segment cursor = new Segment();


        public virtual Segment Cursor
        {
            get => cursor;
            set => cursor = value;
        }
    }
}
