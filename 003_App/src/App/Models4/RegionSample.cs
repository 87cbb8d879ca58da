/*
 * Holds a read-only sample that adds minimum, step, ratio and limit values and an origin point to
 * the left, right and score values kept by SampleBase. The constructor stores all values as given.
 * Sorting among samples uses only the base fields, so two samples that differ only in these values
 * compare as equal.
 */
using System;
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;

namespace App.Models4
{
    public class RegionSample : SampleBase, IAmount, IValued
    {
        private readonly double minimum;


        private readonly double step;


        private readonly double ratio;


        private readonly double limit;


        private readonly Point2 origin;


        public virtual double Minimum
        {
            get => minimum;
        }


        public virtual double Step
        {
            get => step;
        }


        public virtual double Ratio
        {
            get => ratio;
        }


        public virtual double Limit
        {
            get => limit;
        }


        public virtual Point2 Origin
        {
            get => origin;
        }


        public RegionSample(IComparable left, IComparable right, double score, double minimum, double step, double ratio, double limit, Point2 origin) : base(left, right, score)
        {
            this.minimum = minimum;
            this.step = step;
            this.ratio = ratio;
            this.limit = limit;
            this.origin = origin;
        }
    }
}
