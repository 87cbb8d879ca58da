/*
 * Defines portfolio entities and the conversions between them. A Position converts to a one-entry
 * PositionSet with proportion 1, and a PositionSet converts to a Basket. Each Basket item's weight
 * is its proportion times its position's weight. The Basket holds the same Position objects as its
 * source set, but it gets its own attribute dictionary and tag set.
 */
using System.Collections.Generic;
using System.Linq;

namespace App.Portfolio
{
    public class Basket : ModelBases.DataEntityBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<BasketItem> items = new List<BasketItem>();
        public virtual List<BasketItem> Items
        {
            get => items;
            set => items = value;
        }
        /// <summary>
        /// Returns null for a null set. Otherwise each index i reads both Positions and Weights, so
        /// Weights needs at least as many entries as Positions, and any extra weights are ignored.
        /// For example, proportion 0.5 on a position of weight 4 gives an item of weight 2.
        /// </summary>
        public static explicit operator Basket(PositionSet a)
        {
            if (a == null) return null;
            else
            {
                List<BasketItem> sum = new List<BasketItem>();
                for (int i = 0; i < a.Positions.Count; ++i)
                {
                    Position entry = a.Positions[i];
                    double proportion = a.Weights[i];
                    sum.Add(new BasketItem { Position = entry, Proportion = proportion, Weight = proportion * entry.Weight });
                }
                return new Basket { Items = sum, Attributes = new Dictionary<string, object>(a.Attributes), Id = a.Id, Tags = new HashSet<string>(a.Tags), Metadata = new ModelBases.EntityMetadata(a.Metadata) };
            }
        }
    }
    public class Position : ModelBases.DataEntityBase, DynamicInputs.DynamicInput, ModelBases.IDescribed, ModelBases.IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<IDisplayable> entries = new List<IDisplayable>();
        /// <summary>
        /// Starts as NaN, so a Basket item built from a position whose weight was never set has
        /// weight NaN.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double weight = double.NaN;
        [Geometry.Metadata.OmicronDescriptor]
        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }
        public virtual List<IDisplayable> Entries
        {
            get => entries;
            set => entries = value;
        }
    }
    public class PositionSet : ModelBases.DataEntityBase, DynamicInputs.DynamicInput, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IReadOnlyList<Position> positions = new List<Position>();
        public virtual IReadOnlyList<Position> Positions => positions;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IReadOnlyList<double> weights = new List<double>();
        [Geometry.Metadata.ValueSet25]
        public virtual IReadOnlyList<double> Weights => weights;
        /// <summary>
        /// Each sequence is copied into a new list, so later changes to the caller's sequences
        /// don't show through. A null sequence leaves the matching property null.
        /// </summary>
        public PositionSet(IEnumerable<Position> a, IEnumerable<double> b)
        {
            positions = a?.ToList();
            weights = b?.ToList();
        }
        public static explicit operator PositionSet(Position a)
        {
            return new PositionSet(new List<Position> { a }, new double[] { 1 });
        }
    }
}
