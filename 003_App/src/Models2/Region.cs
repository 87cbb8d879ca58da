/*
 * Region is a numbered container holding a Block list and two Layout2 lists, Panels and Footers.
 * The lists are independent and start empty. Nothing here keeps a layout from appearing in both
 * lists, and Number is not tied to their contents.
 */
using System.Collections.Generic;
using App.Core;

namespace Models2
{
    public class Region : EntityBase
    {
        public virtual int Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
        public virtual List<Block> Children
        {
            get
            {
                return children;
            }
            set
            {
                children = value;
            }
        }
        public virtual List<Layout2> Panels
        {
            get
            {
                return panels;
            }
            set
            {
                panels = value;
            }
        }
        public virtual List<Layout2> Footers
        {
            get
            {
                return footers;
            }
            set
            {
                footers = value;
            }
        }
        private List<Block> children = new List<Block>();

        private List<Layout2> panels = new List<Layout2>();

        private List<Layout2> footers = new List<Layout2>();

        /// <summary>
        /// Number starts at 0 and is not checked for uniqueness across regions.
        /// </summary>
        private int number;
    }
}
