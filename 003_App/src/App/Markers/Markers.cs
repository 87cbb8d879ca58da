/*
 * Defines six marker entities that differ only in how many doubles they carry: none, one, two or
 * three. All implement IMarker, IResettable and IValued. Every one except Blank also implements
 * Candidate, and the two- and three-value types add IMultiValue and AttributeInfo.
 */
using App.Core;
using App.Portfolio;

namespace App.Markers
{
    public class Blank : EntityBase, IMarker, IResettable, IValued
    {
        public Blank()
        {
        }
    }

    public class Weight : EntityBase, IMarker, IResettable, IValued, Candidate
    {
        /// <summary>
        /// Weight, Scalar and Ratio have the same shape, a single double defaulting to 0, and
        /// differ only in type and property name.
        /// </summary>
        public virtual double Amount { get; set; }

        public Weight()
        {
        }
    }

    public class Pair : EntityBase, IMarker, IResettable, IValued, IMultiValue, AttributeInfo, Candidate
    {
        /// <summary>
        /// Both components default to 0 until set.
        /// </summary>
        public virtual double Horizontal { get; set; }

        public virtual double Vertical { get; set; }

        public Pair()
        {
        }
    }

    public class Triple : EntityBase, IMarker, IResettable, IValued, IMultiValue, AttributeInfo, Candidate
    {
        public virtual double Alpha { get; set; }

        public virtual double Beta { get; set; }

        public virtual double Gamma { get; set; }

        public Triple()
        {
        }
    }

    public class Scalar : EntityBase, IMarker, IResettable, IValued, Candidate
    {
        public virtual double Magnitude { get; set; }

        public Scalar()
        {
        }
    }

    public class Ratio : EntityBase, IMarker, IResettable, IValued, Candidate
    {
        public virtual double Factor { get; set; }

        public Ratio()
        {
        }
    }
}
