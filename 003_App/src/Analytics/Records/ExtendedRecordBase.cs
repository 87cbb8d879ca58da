/*
 * Abstract base holding the shared identity of the extended record family: four comparable keys,
 * an integer priority, a magnitude, and descriptive values for alignment, tolerance, size and
 * bounds. The protected constructor is the only place these readonly fields are set, so every
 * instance is immutable once built. CompareTo defines the sort order inherited by the subclasses
 * and reads only the keys, priority and magnitude; Category, Tolerance, Mode and Kind never
 * influence ordering.
 */
#pragma warning disable

using System;
using Newtonsoft.Json;
using Annotations5;

namespace Analytics.Records
{
    public abstract class ExtendedRecordBase : IKeyed, IComparableSample, IDescribed, IFieldLike
    {
        private readonly AlignmentKind _category;
        private readonly SizeSpec _mode;

        private readonly IComparable _primaryKey;
        private readonly IComparable _tertiaryKey;
        private readonly IComparable _secondaryKey;
        private readonly IComparable _quaternaryKey;

        private readonly int _priority;
        private readonly double _magnitude;

        [Required]
        public virtual AlignmentKind Category { get { return _category; } }

        [Required]
        public virtual double Tolerance { get { return _tolerance; } }

        [Required]
        public virtual SizeSpec Mode { get { return _mode; } }

        public virtual Geometry.Model.Bounds Kind { get { return _kind; } }

        public virtual IComparable PrimaryKey { get { return _primaryKey; } }

        public virtual IComparable SecondaryKey { get { return _secondaryKey; } }

        public virtual IComparable TertiaryKey { get { return _tertiaryKey; } }

        public virtual IComparable QuaternaryKey { get { return _quaternaryKey; } }

        public virtual int Priority { get { return _priority; } }

        public virtual double Magnitude { get { return _magnitude; } }

        protected ExtendedRecordBase(IComparable primaryKey, IComparable secondaryKey, IComparable tertiaryKey, IComparable quaternaryKey, int priority, double magnitude, AlignmentKind category, double tolerance, SizeSpec mode,
            Geometry.Model.Bounds kind)
        {
            _primaryKey = primaryKey;
            _secondaryKey = secondaryKey;
            _tertiaryKey = tertiaryKey;
            _quaternaryKey = quaternaryKey;
            _priority = priority;
            _magnitude = magnitude;
            _category = category;
            _tolerance = tolerance;
            _mode = mode;
            _kind = kind;
        }

        /// <summary>
        /// Order is PrimaryKey, then QuaternaryKey, Priority, TertiaryKey, SecondaryKey and finally
        /// Magnitude. For example, equal PrimaryKeys with QuaternaryKeys 1 and 2 return a negative
        /// result without reading Priority. A sample that is not an ExtendedRecordBase is ordered
        /// by its type name against this one's. A null obj throws when GetType is called, as does a
        /// null key on this record once it is reached.
        /// </summary>
        public int CompareTo(IComparableSample obj)
        {
            var other = obj as ExtendedRecordBase;
            if (other == null)
            {
                return GetType().Name.CompareTo(obj.GetType().Name);
            }

            var result = PrimaryKey.CompareTo(other.PrimaryKey);
            if (result == 0)
            {
                result = QuaternaryKey.CompareTo(other.QuaternaryKey);
                if (result == 0)
                {
                    result = Priority.CompareTo(other.Priority);
                    if (result == 0)
                    {
                        result = TertiaryKey.CompareTo(other.TertiaryKey);
                        if (result == 0)
                        {
                            result = SecondaryKey.CompareTo(other.SecondaryKey);
                            if (result != 0)
                            {
                                return result;
                            }

                            // double.CompareTo places NaN below every number and treats two NaNs
                            // as equal, so NaN magnitudes still give a consistent order.
                            return Magnitude.CompareTo(other.Magnitude);
                        }

                        return result;
                    }

                    return result;
                }

                return result;
            }

            return result;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the bUK default is replaced by
        /// the kind argument in every instance.
        /// </summary>
        private readonly Geometry.Model.Bounds _kind = Geometry.Model.Bounds.bUK;

        private readonly double _tolerance;
    }
}
