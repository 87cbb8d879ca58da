/*
 * Group collects Block items in two separate lists, Blocks and Overflow, along with a weight and
 * an Anchor. Nothing in the class moves blocks between the lists or sums their weights. Both lists
 * and the anchor start as new instances, so they can be used at once.
 */
using System.Collections.Generic;
using App.Core;

namespace Models2
{
    public class Group : EntityBase
    {
        public virtual List<Block> Blocks
        {
            get
            {
                return blocks;
            }
            set
            {
                blocks = value;
            }
        }
        public virtual List<Block> Overflow
        {
            get
            {
                return overflow;
            }
            set
            {
                overflow = value;
            }
        }
        public virtual double Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }
        public virtual Anchor Anchor
        {
            get
            {
                return anchor;
            }
            set
            {
                anchor = value;
            }
        }
        private List<Block> blocks = new List<Block>();

        private List<Block> overflow = new List<Block>();

        /// <summary>
        /// Weight starts at 0 and is not computed from the blocks.
        /// </summary>
        private double weight;

        private Anchor anchor = new Anchor();
    }
}
