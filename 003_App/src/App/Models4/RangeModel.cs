/*
 * Holds six independent settable doubles that all start at zero. No setter relates one value to
 * another, so any ordering between Floor and Ceiling or between Lower and Upper must be kept by
 * callers.
 */
using App.Wrappers;
using Geometry.Model;
using App.Records;
using App.Core;

namespace App.Models4
{
    public class RangeModel : EntityBase
    {
        private double offset;


        /// <summary>
        /// Scale has no initializer, so it starts at zero, not one.
        /// </summary>
        private double scale;


        private double floor;


        private double ceiling;


        private double lower;


        private double upper;


        public virtual double Offset
        {
            get => offset;
            set => offset = value;
        }


        public virtual double Scale
        {
            get => scale;
            set => scale = value;
        }


        public virtual double Floor
        {
            get => floor;
            set => floor = value;
        }


        public virtual double Ceiling
        {
            get => ceiling;
            set => ceiling = value;
        }


        public virtual double Lower
        {
            get => lower;
            set => lower = value;
        }


        public virtual double Upper
        {
            get => upper;
            set => upper = value;
        }
    }
}
