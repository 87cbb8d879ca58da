/*
 * Text record holding a list of pairs, each a double with an IConstraintOffset, so a Series can
 * nest Label2 or other Series values inside itself.
 */
using System;
using System.Collections.Generic;

namespace App.Constraints
{
    public class Series : Core.RecordBase, IConstraintOffset, Core.IProperties, Core.IDescribable
    {
        private string text;

        public override string Text
        {
            get { return text; }
            set { text = value; }
        }

        public virtual List<Tuple<double, IConstraintOffset>> Pairs
        {
            get { return pairs; }
            set { pairs = value; }
        }

        [PropertyTags.Input]
        public virtual int Count
        {
            get { return count; }
            set { count = value; }
        }

        private List<Tuple<double, IConstraintOffset>> pairs = new List<Tuple<double, IConstraintOffset>>();
        /// <summary>
        /// Count is stored separately and is not updated when Pairs changes.
        /// </summary>
        private int count = 0;

    }
}
