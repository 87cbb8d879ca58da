/*
 * A key that carries an ordered, read-only list of SortableEntry items, plus Primary, Secondary,
 * Scope, KeyType and Weight. CompareTo orders SortKeys by Secondary first, then Primary, then
 * Scope, and falls back to type names for other classes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations5;

namespace App.Models3
{
    public class SortKey : Annotations5.IKeyList<SortableEntry>, Annotations5.IComparableSample, App.Core.IValued, IComparable<IComparableSample>, App.Core.IAmount
    {
        private readonly System.IComparable _primary;
        public virtual System.IComparable Primary => _primary;
        private readonly System.IComparable _secondary;
        public virtual System.IComparable Secondary => _secondary;
        private readonly Type _keyType;
        public virtual Type KeyType => _keyType;
        private readonly ScopeInfo _scope;
        public virtual ScopeInfo Scope => _scope;
        private readonly IReadOnlyList<SortableEntry> _items;
        public virtual IReadOnlyList<SortableEntry> Items => _items;
        private readonly double _weight;
        public virtual double Weight => _weight;

        public SortKey(IComparable primary, IComparable secondary, double weight, Type keyType, ScopeInfo scope, IEnumerable<SortableEntry> items)
        {
            _primary = primary;
            _secondary = secondary;
            _weight = weight;
            _keyType = keyType;
            _scope = scope;
            // The items are copied with ToList and wrapped, so later changes to the caller's
            // sequence do not show. A null sequence becomes an empty list, so Items is never null.
            _items = items == null
                ? new ReadOnlyCollection<SortableEntry>(new List<SortableEntry>())
                : new ReadOnlyCollection<SortableEntry>(items.ToList());
        }

        public int CompareTo(IComparableSample other)
        {
            SortKey key = other as SortKey;
            // Items, KeyType and Weight play no part. Example: with Secondary "a" and "a" and
            // Primary 1 and 3, the result is negative from Primary alone.
            return key == null
                ? GetType().Name.CompareTo(other.GetType().Name)
                : (Secondary.CompareTo(key.Secondary) == 0
                    ? (Primary.CompareTo(key.Primary) == 0 ? Scope.CompareTo(key.Scope) : Primary.CompareTo(key.Primary))
                    : Secondary.CompareTo(key.Secondary));
        }
    }
}
