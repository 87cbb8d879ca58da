/*
 * Holds a read-only sample that adds a value range, three polylines, a region point and a list of
 * sample polylines to the left, right and score values of SampleBase. The constructor sets
 * everything once. Ordering comes from the base CompareTo, which reads only Left, Right and Score,
 * so two samples that differ only in these extra values compare as equal.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;

namespace App.Models4
{
    public class PairedSample : SampleBase, IAmount, IValued
    {
        private readonly double minValue;


        private readonly double maxValue;


        private readonly Polyline primary;


        private readonly Polyline secondary;


        private readonly Polyline tertiary;


        private readonly Point2 region;


        private readonly List<Polyline> samples;


        public virtual double MinValue
        {
            get => minValue;
        }


        public virtual double MaxValue
        {
            get => maxValue;
        }


        public virtual Polyline Primary
        {
            get => primary;
        }


        public virtual Polyline Secondary
        {
            get => secondary;
        }


        public virtual Polyline Tertiary
        {
            get => tertiary;
        }


        public virtual Point2 Region
        {
            get => region;
        }


        public virtual List<Polyline> Samples
        {
            get => samples;
        }


        public PairedSample(IComparable left, IComparable right, double score, double minValue, double maxValue, Polyline primary, Polyline secondary, Polyline tertiary, Point2 region, List<Polyline> samples) : base(left, right, score)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.primary = primary;
            this.secondary = secondary;
            this.tertiary = tertiary;
            this.region = region;
            // The list is stored by reference, so the caller that passed it, or anyone reading
            // Samples, can still add or remove polylines even though the field is readonly.
            this.samples = samples;
        }
    }
}
