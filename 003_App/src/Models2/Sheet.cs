/*
 * Sheet holds a row count alongside a list of Region objects and a list of ModelList curves, all
 * as plain stored values.
 */
using System.Collections.Generic;
using App.Core;
using App.Models4;

namespace Models2
{
    public class Sheet : EntityBase
    {
        public virtual int Rows
        {
            get
            {
                return rows;
            }
            set
            {
                rows = value;
            }
        }
        public virtual List<Region> Regions
        {
            get
            {
                return regions;
            }
            set
            {
                regions = value;
            }
        }
        public virtual List<ModelList> Curves
        {
            get
            {
                return curves;
            }
            set
            {
                curves = value;
            }
        }
        private List<Region> regions = new List<Region>();

        private List<ModelList> curves = new List<ModelList>();

        /// <summary>
        /// Rows starts at 0 and is not derived from Regions.Count, so the two can differ unless
        /// callers keep them equal.
        /// </summary>
        private int rows;
    }
}
