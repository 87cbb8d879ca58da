/*
 * Immutable group of RankedKey items with a label, a category and a width. It is ordered against
 * other groups by Label, then Category, then Width.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Ranking
{
    public class RankedGroup : Annotations5.IFieldLike, Annotations5.IComparableSample, App.Core.IValued, System.IComparable<Annotations5.IComparableSample>, App.Core.IAmount, Annotations5.IDescribed, Annotations5.IGrouped, Annotations5.IKeyList<RankedKey>
    {
		private readonly double width;
		private readonly System.Collections.Generic.IReadOnlyList<RankedKey> children;
		public RankedGroup(System.IComparable groupLabel, System.IComparable groupCategory, double groupWidth, System.Collections.Generic.IEnumerable<RankedKey> items)
		{
			label = groupLabel;
			category = groupCategory;
			width = groupWidth;
			// ToList copies the incoming sequence, so later changes to the source do not reach
			// Children. Passing null items leaves Children null rather than an empty list.
			children = items == null ? null : new System.Collections.ObjectModel.ReadOnlyCollection<RankedKey>(items.ToList());
		}
        public virtual System.IComparable Label 
        {
        	get => label;
        }
        public virtual System.IComparable Category 
        {
        	get => category;
        }
        public virtual double Width 
        {
        	get => width;
        }
        public virtual System.Collections.Generic.IReadOnlyList<RankedKey> Children 
        {
        	get => children;
        }
        /// <summary>
        /// The constructor always overwrites these initializers.
        /// </summary>
        private readonly System.IComparable label = Contouring.Text.StringTable.GetString1();
        private readonly System.IComparable category = Contouring.Text.StringTable.GetString1();
		/// <summary>
		/// Children are never compared. Two groups with equal Label, Category and Width compare as
		/// 0 even if their items differ. A non-RankedGroup argument is ordered by type name, and a
		/// null argument throws on GetType().
		/// </summary>
		public int CompareTo(Annotations5.IComparableSample other)
        {
            var group = other as RankedGroup;
            if (group == null) return GetType().Name.CompareTo(other.GetType().Name);
            int labelOrder = Label.CompareTo(group.Label);
            if (labelOrder == 0)
            {
                int categoryOrder = Category.CompareTo(group.Category);
                if(categoryOrder != 0) return categoryOrder;
                return Width.CompareTo(group.Width);
            }
            return labelOrder;
        }
    }
}
