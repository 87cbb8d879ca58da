/*
 * Declares mutable portfolio leg objects and containers for them. PrimaryLeg and SecondaryLeg each
 * hold a Curve3, a Holding and two doubles behind plain get/set properties. LegCollection keeps a
 * list of ILeg values that can mix both leg types, and LegLinks pairs a Frame with a
 * DetailedElement. No member does more than store and return values, so keeping the objects
 * consistent is left to the code that fills them.
 */
#region

using System.Collections.Generic;
using Annotations4;
using App.Core;
using App.Portfolio;
using Defaults;
using Geometry.Model;

#endregion

namespace Portfolio2
{
    /// <summary>
    /// Every property reads and writes its field directly, so values can change at any time after
    /// construction. The two doubles start at zero until assigned.
    /// </summary>
    public class PrimaryLeg : EntityBase, ILeg, IResettable, IValued
    {
        private Curve3 _primaryTerm;
        private double _primaryWeight;
        private Holding _primaryPosition;
        private double _primaryYield;

        public virtual Curve3 PrimaryTerm
        {
            get => _primaryTerm;
            set => _primaryTerm = value;
        }

        [IndexLabelTag]
        public virtual double PrimaryWeight
        {
            get => _primaryWeight;
            set => _primaryWeight = value;
        }

        public virtual Holding PrimaryPosition
        {
            get => _primaryPosition;
            set => _primaryPosition = value;
        }

        [IndexLabelTag]
        public virtual double PrimaryYield
        {
            get => _primaryYield;
            set => _primaryYield = value;
        }
    }

    public class LegLinks : EntityBase
    {
        private Frame _linkSet;
        /// <summary>
        /// The field is typed as DetailedElement, which every parameter class in App.Curves
        /// implements, so it can reference any of them.
        /// </summary>
        private DetailedElement _linkedLeg;

        public virtual Frame LinkSet
        {
            get => _linkSet;
            set => _linkSet = value;
        }

        public virtual DetailedElement LinkedLeg
        {
            get => _linkedLeg;
            set => _linkedLeg = value;
        }
    }

    public class LegCollection : AttributeInfo, IValued
    {
        /// <summary>
        /// The field initializer creates an empty list, so Legs is non-null on a new instance. The
        /// setter replaces the reference and accepts null, and code still holding the earlier list
        /// does not see the new one.
        /// </summary>
        public virtual List<ILeg> Legs
        {
            get => _legs;
            set => _legs = value;
        }

        private List<ILeg> _legs = new List<ILeg>();
    }

    /// <summary>
    /// Mirrors PrimaryLeg with Secondary-prefixed members. The two classes share no code, so a
    /// change to one leg type must be repeated in the other.
    /// </summary>
    public class SecondaryLeg : EntityBase, ILeg, IResettable, IValued
    {
        private Curve3 _secondaryTerm;
        private double _secondaryWeight;
        private Holding _secondaryPosition;
        private double _secondaryYield;

        public virtual Curve3 SecondaryTerm
        {
            get => _secondaryTerm;
            set => _secondaryTerm = value;
        }

        [IndexLabelTag]
        public virtual double SecondaryWeight
        {
            get => _secondaryWeight;
            set => _secondaryWeight = value;
        }

        public virtual Holding SecondaryPosition
        {
            get => _secondaryPosition;
            set => _secondaryPosition = value;
        }

        [IndexLabelTag]
        public virtual double SecondaryYield
        {
            get => _secondaryYield;
            set => _secondaryYield = value;
        }
    }
}
