/*
 * Holds a read-only sample that adds a cutoff, a factor, a bias and two vector arrays to the left,
 * right and score values kept by SampleBase. The constructor sets every value once, and
 * getter-only virtual properties expose them.
 */
using System;
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;

namespace App.Models4
{
    public class BucketSample : SampleBase, IAmount, IValued
    {
        private readonly double cutoff;


        private readonly double factor;


        private readonly Vector[] buckets;


        private readonly Vector[] alternates;


        private readonly double bias;


        public virtual double Cutoff
        {
            get => cutoff;
        }


        public virtual double Factor
        {
            get => factor;
        }


        public virtual Vector[] Buckets
        {
            get => buckets;
        }


        public virtual Vector[] Alternates
        {
            get => alternates;
        }


        public virtual double Bias
        {
            get => bias;
        }


        public BucketSample(IComparable left, IComparable right, double score, double cutoff, double factor, Vector[] buckets, Vector[] alternates, double bias) : base(left, right, score)
        {
            this.cutoff = cutoff;
            this.factor = factor;
            // Both arrays are stored by reference and not copied. readonly stops the field being
            // reassigned, but the caller that passed an array can still change its elements, and
            // so can any reader of Buckets or Alternates.
            this.buckets = buckets;
            this.alternates = alternates;
            this.bias = bias;
        }
    }
}
