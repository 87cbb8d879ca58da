/*
 * Defines six condition types that each implement IOptionalFlag by passing their explicit IsSet
 * through to one nullable bool property. Each one carries a payload of a different shape: a
 * dictionary, a type, a child list, one inner condition or an object. GroupCondition and
 * NestedCondition hold other IOptionalFlag values, so conditions can be nested into trees.
 * ConditionNode wraps one such condition together with a sort key, a group key and a read-only
 * snapshot of attachments. All state is set in constructors and exposed through getters only.
 */
using System.Collections.Generic;

namespace App.Conditions2
{
    public class
    DictionaryCondition
        : IOptionalFlag, App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        /// <summary>
        /// The interface reads the flag through this explicit member, so code holding only an
        /// IOptionalFlag sees Flag without knowing the concrete type.
        /// </summary>
        bool? IOptionalFlag.IsSet => Flag;
        public virtual bool? Flag
        {
            get => _flag;
        }

        public virtual
        Dictionary<string, object>
        Values
        {
            get => _values;
        }

        #region Fields

        /// <summary>
        /// The constructor always replaces this false initializer with its argument, so passing
        /// null yields a null Flag, not false.
        /// </summary>
        private readonly bool? _flag = false;

        private readonly Dictionary<string, object>
        _values =
        new
        Dictionary
        <string,
        object>();

        #endregion

        public DictionaryCondition(bool? flag, Dictionary<string, object> values)
        {
            _flag =
                flag;

            // The caller's dictionary is stored by reference, so later changes to it show through
            // Values. Passing null replaces the empty default with null.
            _values =
                values;
        }
    }

    public class
    FlagCondition : IOptionalFlag, App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        bool? IOptionalFlag.IsSet => Enabled;
        public virtual bool? Enabled
        {
            get => _enabled;
        }

        #region Fields

        private readonly bool? _enabled = false;

        #endregion

        public FlagCondition(bool? enabled)
        {
            _enabled =
                enabled;
        }
    }

    public class
    TypedCondition : IOptionalFlag, App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        bool? IOptionalFlag.IsSet => Active;
        public virtual bool? Active
        {
            get => _active;
        }

        public virtual System.Type TargetType
        {
            get => _targetType;
        }

        #region Fields

        private readonly bool? _active = false;

        private
        readonly System.Type _targetType = null;

        #endregion

        public TypedCondition(bool? active, System.Type targetType)
        {
            _active =
                active;

            _targetType =
                targetType;
        }
    }

    public class
    GroupCondition : IOptionalFlag, App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        bool? IOptionalFlag.IsSet => Matched;
        public virtual bool? Matched
        {
            get => _matched;
        }

        public virtual
        System.Collections.Generic.List<IOptionalFlag>
        Children
        {
            get => _children;
        }

        #region Fields

        private readonly bool? _matched = false;

        private
        readonly
        System.Collections.Generic.List<IOptionalFlag>
        _children =
        new();

        #endregion

        public GroupCondition(bool? matched, System.Collections.Generic.List<IOptionalFlag> children)
        {
            _matched =
                matched;

            // The list is stored as given, not copied. A caller that keeps adding children changes
            // this group, and passing null leaves Children null.
            _children =
                children;
        }
    }

    public class
    NestedCondition : IOptionalFlag, App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        /// <summary>
        /// IsSet reports the Negated value itself; the Inner condition's own flag is not consulted
        /// here.
        /// </summary>
        bool? IOptionalFlag.IsSet => Negated;
        public virtual bool? Negated
        {
            get => _negated;
        }

        public virtual IOptionalFlag Inner
        {
            get => _inner;
        }

        #region Fields

        private readonly bool? _negated = false;

        private
        readonly IOptionalFlag _inner = null;

        #endregion

        public NestedCondition(bool? negated, IOptionalFlag inner)
        {
            _negated =
                negated;

            // Inner is stored without a check, so it may be null.
            _inner =
                inner;
        }
    }

    public class
    ValueCondition : IOptionalFlag, App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        bool? IOptionalFlag.IsSet => Tag;
        public virtual bool? Tag
        {
            get => _tag;
        }

        public virtual object Value
        {
            get => _value;
        }

        #region Fields

        private readonly bool? _tag = false;

        private
        readonly object _value = null;

        #endregion

        public ValueCondition(bool? tag, object value)
        {
            _tag =
                tag;

            _value =
                value;
        }
    }

    public class ConditionNode
        : App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        #region Fields

        /// <summary>
        /// Keys are typed only as IComparable, so any comparable value can serve; this class stores
        /// them but never compares them itself.
        /// </summary>
        private readonly System.IComparable _sortKey;

        private readonly System.IComparable _groupKey;

        private readonly IOptionalFlag _condition;

        private readonly
        System.Collections.ObjectModel.ReadOnlyCollection
        <App.Attachments.TimestampedRecord> _attachments;

        #endregion

        #region Properties

        public virtual System.IComparable SortKey
        {
            get =>
                _sortKey;
        }

        public virtual System.IComparable GroupKey
        {
            get =>
                _groupKey;
        }

        public virtual IOptionalFlag Condition
        {
            get =>
                _condition;
        }

        public virtual
        System.Collections.ObjectModel.ReadOnlyCollection
        <App.Attachments.TimestampedRecord>
        Attachments
        {
            get =>
                _attachments;
        }

        #endregion

        public ConditionNode
        (
            System.IComparable sortKey,
            System.IComparable groupKey,

            IOptionalFlag condition,
            System.Collections.Generic.IList
            <App.Attachments.TimestampedRecord> attachments = null
        )
        {
            _sortKey =
                sortKey;

            _groupKey =
                groupKey;

            _condition =
                condition;

            // Attachments are copied into a fresh list before wrapping, so later changes to the
            // caller's list do not reach this node, and a null argument gives an empty collection
            // rather than a null one. Example: passing a list of two records and then clearing
            // that list still leaves Attachments.Count at 2.
            _attachments =
                new System.Collections.ObjectModel.
                ReadOnlyCollection<App.Attachments.TimestampedRecord>
                (
                    new System.Collections.Generic.List
                    <
                    App.Attachments.TimestampedRecord
                    >
                    ((
                        attachments
                    ) ??
                        new List<
                    App.Attachments.TimestampedRecord>()
                    )
                );
        }
    }
}
