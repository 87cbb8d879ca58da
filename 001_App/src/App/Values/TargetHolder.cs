/*
 * Holds a target curve as an attribute; it is null until assigned.
 */
using App.Contracts3;
using Geometry;

namespace App.Values
{
    public class TargetHolder : Attribute2, IRecord
    {
        public virtual Curve2 Target { get; set; } = null;
    }
}
