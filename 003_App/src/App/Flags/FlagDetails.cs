/*
 * These are small immutable records whose values are all fixed by their single constructor and
 * exposed through read-only virtual getters. FlagGroup and FlagParent let flags point down to
 * children or up to a parent, so flags can form trees. RangeCondition ties an IComparable minimum
 * and maximum to a source flag plus record filters. ClauseSpec bundles an ItemDefinition with
 * arguments and a list of such ranges. The `= false` field initializers never survive, because
 * every constructor overwrites them with its argument.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using App.Definitions;
using Numerics3;
using Records;

namespace App.Flags
{
	public class FlagDetails : FlagBase, IAmount, IValued
    {
        public virtual bool? Flag
        {
            get => _flag; 
        }
        private readonly bool? _flag = false;

        /// <summary>
        /// Explicit interface implementation, so FlagBase is an interface; reading Enabled through
        /// it returns Flag, while the class itself exposes the value only as Flag.
        /// </summary>
        bool? FlagBase.Enabled => Flag;

        public virtual Dictionary<string, object> Details
        {
            get => _details;
        }
        private readonly Dictionary<string, object> _details = new Dictionary<string, object>();

        public FlagDetails(bool? flag, Dictionary<string, object> details)
        {
            _flag = flag;
            // Stores the caller's dictionary reference, replacing the empty initializer; passing
            // null leaves Details null, and later changes to the caller's dictionary show through
            // here.
            _details = details;
        }
    }

    public class FlagOnly : FlagBase, IAmount, IValued
    {
        public virtual bool? Enabled
        {
            get => _enabled;
        }
        private readonly bool? _enabled = false;

        public FlagOnly(bool? enabled) => _enabled = enabled;
    }

    public class TypedFlag : FlagBase, IAmount, IValued
    {
        public virtual bool? Enabled
        {
            get => _enabled;
        }
        private readonly bool? _enabled = false;

        public virtual Type TargetType
        {
            get => _targetType;
        }
        private readonly Type _targetType;

        public TypedFlag(bool? enabled, Type type)
        {
            _enabled = enabled;
            _targetType = type; 
        }
    }

    public class FlagGroup : FlagBase, IAmount, IValued
    {
        public virtual bool? Enabled
        {
            get => _enabled;
        }
        private readonly bool? _enabled = false;

        public virtual List<FlagBase> Children
        {
            get => _children; 
        }
        private readonly List<FlagBase> _children = new List<FlagBase>(); 

        public FlagGroup(bool? enabled, List<FlagBase> children)
        {
            _enabled = enabled; 
            // Keeps the caller's list itself, so Children stays mutable and reflects outside edits
            // despite the read-only property.
            _children = children;
        }
    }

	public class FlagParent : FlagBase, IAmount, IValued
    {
        public virtual bool? Enabled
        {
            get => _enabled;
        }
        private readonly bool? _enabled = false;

        public virtual FlagBase Parent
        {
            get => _parent; 
        }
        private readonly FlagBase _parent;

        public FlagParent(bool? enabled, FlagBase parent)
        {
            _enabled = enabled; 
            // Only the upward link is stored; nothing here adds this flag to the parent's
            // children.
            _parent = parent;
        }
    }

    public class FlagValue : FlagBase, IAmount, IValued
    {
        public virtual bool? Enabled
        {
            get => _enabled;
        }
        private readonly bool? _enabled = false;

        public virtual object Value
        {
            get => _value; 
        }
        private readonly object _value;

        public FlagValue(bool? enabled, object payload)
        {
            _enabled = enabled; 
            _value = payload;
        }
    }

    public class RangeCondition : IAmount, IValued
    {
        public virtual IComparable
            Minimum
        {
            get => _minimum;
        }
        private readonly IComparable
            _minimum; 

        public virtual IComparable
            Maximum
        {
            get => _maximum;
        }
        private readonly IComparable 
            _maximum;

        public virtual FlagBase
            Source
        {
            get => _source;
        }
        private readonly FlagBase 
            _source;

        public virtual ReadOnlyCollection<RecordEntry> 
            Filters
        {
            get => _filters;
        }
        private readonly ReadOnlyCollection<RecordEntry>
            _filters;

        public RangeCondition(IComparable minimum, IComparable maximum, FlagBase source, IList<RecordEntry> filters = null)
        {
            _minimum = minimum;
            _maximum = maximum;
            _source = source;
            // Copies the filters into a new list before wrapping it, so later changes to the
            // caller's list are not seen; a null or omitted list becomes an empty collection.
            _filters = new List<RecordEntry>(filters ?? new List<RecordEntry>()).AsReadOnly();
        }
    }

    public class ClauseSpec : IAmount, IValued
    {
        public virtual ItemDefinition
            Definition
        {
            get => _definition;
        }
        private readonly ItemDefinition
            _definition;

        public virtual ReadOnlyCollection<object>
            Arguments 
        {
            get => _arguments;
        }
        private readonly ReadOnlyCollection<object>
            _arguments;

        public virtual ReadOnlyCollection<RangeCondition> 
            Ranges
        {
            get => _ranges;
        }
        private readonly ReadOnlyCollection<RangeCondition>
            _ranges;

        public ClauseSpec(ItemDefinition block, IList<object> arguments, IList<RangeCondition> ranges)
        {
            _definition = block;
            // Wraps without copying, so edits to the caller's list remain visible; a null list
            // makes the ReadOnlyCollection constructor throw ArgumentNullException.
            _arguments = new ReadOnlyCollection<object>(arguments);

            // The ranges list follows the same rule: no copy is made, and null throws.
            _ranges = new ReadOnlyCollection<RangeCondition>(ranges);
        }
    }
}
