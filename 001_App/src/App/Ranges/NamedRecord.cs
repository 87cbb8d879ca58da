/*
 * Holds a name, a Vector3 of label information and a weight on top of the members of
 * SortableRecord, all fixed at construction. SortableRecord.CompareTo decides the order and
 * ignores all three.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace App.Ranges
{
    public class NamedRecord : SortableRecord, IDescribed, IRecord, IMeasurable, IOrderable, IComparable<IOrderable>
    {
        public virtual string Name { get; }
        public virtual Vector3 LabelInfo { get; }
        /// <summary>
        /// Weight is the only member of this class with an attribute.
        /// </summary>
        [SettingProfile25]
        public virtual double Weight { get; }
        public NamedRecord( IComparable key, IComparable secondaryKey, int rank, double score, string name, Vector3 labelInfo, double weight ) : base( key, secondaryKey, rank, score )
        {
            Name = name;
            LabelInfo = labelInfo;
            Weight = weight;
        }
    }
}
