/*
 * Provides the left, right and score values that the sample types here inherit, set once through
 * the constructor. CompareTo orders samples by Left, then Right, then Score.
 */
using System;
using MathNet.Numerics;
using Newtonsoft.Json;
using Annotations5;
using App.Core;

namespace App.Models4
{
    public abstract class SampleBase : IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, IDescribed, IGrouped
    {
        private readonly IComparable left;


        private readonly IComparable right;


        private readonly double score;


        public virtual IComparable Left
        {
            get => left;
        }


        public virtual IComparable Right
        {
            get => right;
        }


        public virtual double Score
        {
            get => score;
        }


        public SampleBase(IComparable left, IComparable right, double score)
        {
            this.left = left;
            this.right = right;
            this.score = score;
        }


        /// <summary>
        /// An argument that is not a SampleBase is ordered by type name alone. A null argument
        /// fails the is-test and then throws NullReferenceException at a.GetType(). Example: equal
        /// Left and Right with scores 0.4 and 0.7 give a negative result, so the 0.4 sample sorts
        /// first.
        /// </summary>
        public int CompareTo(IComparableSample a)
        {
            if (!(a is SampleBase other)) return GetType().Name.CompareTo(a.GetType().Name);
            var num = Left.CompareTo(other.Left);
            if (num == 0)
            {
                var num2 = Right.CompareTo(other.Right);
                if (num2 != 0) return num2;
                return Score.CompareTo(other.Score);
            }

            return num;
        }
    }
}
