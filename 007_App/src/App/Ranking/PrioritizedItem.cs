/*
 * Adds a settable Priority, which is stored after the base constructor sets key, label, group and
 * order; the inherited CompareTo never reads Priority, so it does not change sort order.
 */
using System;
using App.Descriptors;
using App.Models;
using App.Sorting;

namespace App.Ranking
{
    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class PrioritizedItem : SortableItem, IBounded, IEntity
    {
        [LevelStepDescriptor] public virtual double Priority { get; set; } = -1.0;

        public PrioritizedItem(IComparable key, IComparable label, IComparable group, double order, double priority)
            : base(key, label, group, order)
        {
            Priority = priority;
        }
    }
}
