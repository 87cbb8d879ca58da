/*
 * Defines two immutable records that sort among IOrderable values, plus one mutable tree node.
 * SortableRecord and TextSortableRecord take all their values in their constructors. Each
 * implements CompareTo as a chain of field comparisons, where a tie falls through to the next key
 * and a value of another type is ordered by comparing class names. TreeItem is a settable node
 * holding a name, a state, a child list, a path, a creation time and a comment.
 */
namespace App.Records2
{
    public partial class SortableRecord
        : App.Contracts2.IMeasureTagged, App.Contracts2.IOrderable, App.Contracts3.IRecord, System.IComparable<App.Contracts2.IOrderable>, App.Contracts3.IDescribed, App.Contracts2.IMeasureLabeled, App.Contracts2.IMeasure
    {
        #region Fields

        private readonly System.IComparable _rank;

        private readonly System.IComparable _order;

        private readonly System.Type _itemType;

        private readonly double _weight;

        private readonly ViewKindB _source;

        private readonly int _priority;

        private readonly string _label;

        private readonly double _minimum;

        private readonly double _maximum;

        private readonly double _scale;

        private readonly double _offset;

        #endregion

        #region Properties

        public virtual System.IComparable Rank { get => _rank; }

        public virtual System.IComparable Order { get => _order; }

        public virtual System.Type ItemType { get => _itemType; }

        public virtual double Weight { get => _weight; }

        public virtual ViewKindB Source { get => _source; }

        public virtual int Priority { get => _priority; }

        public virtual string Label4 { get => _label; }

        public virtual double Minimum { get => _minimum; }

        public virtual double Maximum { get => _maximum; }

        public virtual double Scale { get => _scale; }

        public virtual double Offset { get => _offset; }

        #endregion

        public SortableRecord(System.IComparable rank, System.IComparable order, System.Type itemType, ViewKindB source, string label, double weight, int priority, double minimum, double maximum, double scale, double offset)
        {
            _rank = rank;

            _order = order;

            _label = label;

            _weight = weight;

            _priority = priority;

            _itemType = itemType;

            _source = source;

            _minimum = minimum;

            _maximum = maximum;

            _scale = scale;

            _offset = offset;
        }

        /// <summary>
        /// Only ItemType, Source, Label4, Order and Rank take part in ordering; Weight, Priority,
        /// Minimum, Maximum, Scale and Offset never affect the result.
        /// </summary>
        public int CompareTo(App.Contracts2.IOrderable item)
        {
            SortableRecord other = item as SortableRecord;

            // For any other IOrderable, ordering compares the simple class names as strings. For
            // example, a SortableRecord against a TextSortableRecord gives a negative result,
            // because S sorts before T.
            if (other ==
                null)
                return
                    GetType().Name.CompareTo(item.GetType().
                    Name);
            else
            {
                // Types compare by their full string form, so System.Int32 sorts before
                // System.String; this is text order, not anything to do with the type hierarchy.
                int typeResult =
                    ItemType.ToString().
                    CompareTo(other.ItemType.
                    ToString());

                if (typeResult ==
                    0)
                {
                    int sourceResult =
                        Source.
                        CompareTo(other.Source);

                    if (sourceResult ==
                        0)
                    {
                        // Label4 must be non-null on this record, since CompareTo is called on it;
                        // the string comparison is culture-sensitive.
                        int labelResult =
                            Label4.
                            CompareTo(other.Label4);

                        if (labelResult ==
                            0)
                        {
                            // Order and Rank are compared through IComparable, so both sides must
                            // hold mutually comparable values, such as two ints; an int against a
                            // string makes Int32.CompareTo throw ArgumentException. Example: with
                            // equal ItemType, Source and Label4 and Order 2 against 2, a Rank of 1
                            // against 3 returns a negative number, placing this record first.
                            int orderResult =
                                Order.
                                CompareTo(other.Order);

                            if (orderResult ==
                                0)
                                return
                                    Rank.
                                    CompareTo(other.Rank);
                            else
                                return orderResult;
                        }
                        else
                            return labelResult;
                    }
                    else
                        return sourceResult;
                }
                else
                    return typeResult;
            }
        }
    }

    public partial class TextSortableRecord
        : App.Contracts2.IMeasureTagged, App.Contracts2.IOrderable, App.Contracts3.IRecord, System.IComparable<App.Contracts2.IOrderable>, App.Contracts3.IDescribed, App.Contracts2.IMeasureLabeled, App.Contracts2.IMeasure
    {
        #region Fields

        private readonly System.IComparable _startKey;

        private readonly System.IComparable _endKey;

        private readonly System.Type _keyType;

        private readonly string _title;

        private readonly string _category;

        private readonly string _description;

        private readonly double _ratio;

        #endregion

        #region Properties

        public virtual System.IComparable StartKey { get => _startKey; }

        public virtual System.IComparable EndKey { get => _endKey; }

        public virtual System.Type KeyType { get => _keyType; }

        public virtual string Title { get => _title; }

        public virtual string Category { get => _category; }

        public virtual string Description { get => _description; }

        public virtual double Ratio { get => _ratio; }

        #endregion

        public TextSortableRecord(System.IComparable startKey, System.IComparable endKey, string title, double ratio, System.Type keyType, string category, string description)
        {
            _startKey = startKey;

            _endKey = endKey;

            _title = title;

            _ratio = ratio;

            _keyType = keyType;

            _category = category;

            _description = description;
        }

        /// <summary>
        /// Keys go end first: EndKey, then StartKey, then Title. Example: EndKey 5 against 5 and
        /// StartKey 1 against 3 gives a negative result, so of two ranges that end together, the
        /// one starting earlier sorts first. KeyType, Category, Description and Ratio are ignored.
        /// </summary>
        public int CompareTo(App.Contracts2.IOrderable item)
        {
            TextSortableRecord other = item as TextSortableRecord;

            if (other ==
                null)
                return
                    GetType().Name.CompareTo(item.GetType().
                    Name);
            else
            {
                int endResult =
                    EndKey.
                    CompareTo(other.EndKey);

                if (endResult ==
                    0)
                {
                    int startResult =
                        StartKey.
                        CompareTo(other.StartKey);

                    if (startResult ==
                        0)
                        return
                            Title.
                            CompareTo(other.Title);
                    else
                        return startResult;
                }
                else
                    return endResult;
            }
        }
    }

    public partial class TreeItem
        : App.Trees.IStamped, App.Contracts3.IRecord
    {
        #region Fields

        private string _name =
            Resources.StringTable.Text010();

        private App.Trees.Condition _state =
            App.Trees.Condition.None;

        /// <summary>
        /// Starts as an empty list so children can be added at once, though the setter can replace
        /// it, even with null.
        /// </summary>
        private System.Collections.Generic.List<App.Trees.IStamped> _children =
            new();

        private string _path =
            Resources.StringTable.Text010();

        /// <summary>
        /// Holds the UTC time at which the instance was constructed, not when it was added to a
        /// tree; the setter can overwrite it.
        /// </summary>
        private System.DateTime _createdUtc =
            System.DateTime.UtcNow;

        private string _comment =
            Resources.StringTable.Text010();

        #endregion

        #region Properties

        public virtual string Name
        {
            get => _name;
            set => _name = value;
        }

        public virtual App.Trees.Condition State
        {
            get => _state;
            set => _state = value;
        }

        public virtual System.Collections.Generic.List<App.Trees.IStamped>
        Children
        {
            get => _children;
            set => _children = value;
        }

        public virtual string Path
        {
            get => _path;
            set => _path = value;
        }

        public virtual System.DateTime CreatedUtc
        {
            get => _createdUtc;
            set => _createdUtc = value;
        }

        public virtual string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        #endregion
    }
}
