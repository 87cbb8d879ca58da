/*
 * Defines an abstract ordered record and several concrete records built on it, each holding a
 * fixed set of values passed to its constructor. OrderedRecord2 stores two IComparable keys, a
 * rank, a weight, an offset and a level, and its CompareTo orders records by keys, then rank, then
 * weight, then offset. LabeledRecord, WideRecord, ScoredRecord, TaggedRecord and DetailedRecord
 * each pass the six shared values to that base constructor and keep their own extra numbers and
 * strings. PairedRecord follows the same pattern on SortableRecord, whose base constructor takes
 * four values. Every field is readonly and set only in a constructor, and each is read back
 * through a virtual getter.
 */
using System;
using System.Diagnostics;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
namespace App.Ranges
{
    /// <summary>
    /// Adds five doubles and one string to the base record. None of these values take part in
    /// CompareTo, so two LabeledRecords that differ only here compare as equal.
    /// </summary>
    public class LabeledRecord : OrderedRecord2, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        /// <summary>
        /// The backing fields are hidden from debugger variable windows by DebuggerBrowsable Never,
        /// so while debugging their values are read through the public properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double alpha;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double beta;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double gamma;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double delta;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double epsilon;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string label2;

        /// <summary>
        /// The getters are virtual, so a derived class can return something other than the stored
        /// field. Callers should therefore read through the property rather than assume it equals
        /// the constructor argument.
        /// </summary>
        [RangeEntry]
        public virtual double Alpha => alpha;

        [RangeEntry]
        public virtual double Beta => beta;

        [RangeEntry]
        public virtual double Gamma => gamma;

        /// <summary>
        /// Delta is the only value in this class tagged BoundEntry; the other four doubles carry
        /// RangeEntry. Keep that split if the properties are reordered or renamed.
        /// </summary>
        [BoundEntry]
        public virtual double Delta => delta;

        [RangeEntry]
        public virtual double Epsilon => epsilon;

        /// <summary>
        /// Label2 has no attribute, unlike the numeric properties above it.
        /// </summary>
        public virtual string Label2 => label2;

        /// <summary>
        /// The base constructor runs before this body, so the six shared values are already stored
        /// when the extra fields are assigned. No argument is checked, and a null label2 is stored
        /// as given.
        /// </summary>
        public LabeledRecord(IComparable primaryKey, IComparable secondaryKey, int rank, double weight, double offset, int level, double alpha, double beta, double gamma, double delta, double epsilon, string label2)
            : base(primaryKey, secondaryKey, rank, weight, offset, level)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.gamma = gamma;
            this.delta = delta;
            this.epsilon = epsilon;
            this.label2 = label2;
        }
    }
    public abstract partial class OrderedRecord2 : IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure, IMeasureExtended
    {
        /// <summary>
        /// The two keys are held as non-generic IComparable, so any comparable type can be used.
        /// How two keys of different runtime types compare is left to the key's own CompareTo.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IComparable primaryKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IComparable secondaryKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int rank;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double weight;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int level;

        /// <summary>
        /// The shared values are exposed through virtual getters. CompareTo reads these properties
        /// rather than the fields, so an override in a derived class changes the ordering.
        /// </summary>
        public virtual IComparable PrimaryKey => primaryKey;

        public virtual IComparable SecondaryKey => secondaryKey;

        public virtual int Rank => rank;

        public virtual double Weight => weight;

        public virtual double Offset => offset;

        public virtual int Level => level;

        /// <summary>
        /// Stores the arguments unchecked. Null keys are accepted here, but CompareTo later calls
        /// PrimaryKey.CompareTo and SecondaryKey.CompareTo on them.
        /// </summary>
        public OrderedRecord2(IComparable primaryKey, IComparable secondaryKey, int rank, double weight, double offset, int level)
        {
            this.primaryKey = primaryKey;
            this.secondaryKey = secondaryKey;
            this.rank = rank;
            this.weight = weight;
            this.offset = offset;
            this.level = level;
        }

        /// <summary>
        /// Orders records field by field and returns the first nonzero result: PrimaryKey, then
        /// SecondaryKey, then Rank, then Weight, then Offset. Level and every field added by a
        /// derived class are never compared. A LabeledRecord and a WideRecord with the same five
        /// shared values therefore compare as 0. The method is not virtual, so every class derived
        /// from OrderedRecord2 uses this same ordering.
        /// </summary>
        public int CompareTo(IOrderable other)
        {
            // The pattern test fails for any IOrderable that is not an OrderedRecord2, and also
            // for null. A null other then reaches other.GetType() below and throws
            // NullReferenceException, so callers must pass a non-null value.
            if (!(other is OrderedRecord2 record))
            {
                // Falls back to comparing short type names with string.CompareTo, which uses the
                // current culture. For example, a LabeledRecord against an object whose type is
                // named Marker compares "LabeledRecord" with "Marker" and returns a negative
                // value. Types with the same Name in different namespaces compare as 0.
                return GetType().Name.CompareTo(other.GetType().Name);
            }
            int primaryResult;
            // The assignment inside the condition keeps the key result so it can be returned
            // directly when it is nonzero.
            if ((primaryResult = PrimaryKey.CompareTo(record.PrimaryKey)) == 0)
            {
                int secondaryResult;
                // This is reached only when the primary keys tie. The secondary key then breaks
                // the tie in the same way.
                if ((secondaryResult = SecondaryKey.CompareTo(record.SecondaryKey)) == 0)
                {
                    int rankResult;
                    // Rank is an int, so int.CompareTo gives -1, 0 or 1. For example, ranks 2 and
                    // 5 return -1 and the record with rank 2 sorts first.
                    if ((rankResult = Rank.CompareTo(record.Rank)) == 0)
                    {
                        int weightResult;
                        // Weight and Offset use double.CompareTo, which treats NaN as equal to NaN
                        // and lower than every number, so NaN values still sort in a consistent
                        // order. Example: both records have keys ("a","x"), rank 2 and weight 1.5,
                        // with offsets 0 and 0.25; weight gives 0, so the result is
                        // 0.CompareTo(0.25), which is -1.
                        return (((weightResult = Weight.CompareTo(record.Weight)) == 0) ? Offset.CompareTo(record.Offset) : weightResult);
                    }
                    return rankResult;
                }
                return secondaryResult;
            }
            // A nonzero primary-key result settles the order on its own, whatever the remaining
            // fields hold.
            return primaryResult;
        }
    }
    /// <summary>
    /// Adds nine doubles to the base record. Like the other derived classes it inherits CompareTo
    /// unchanged, so these metrics do not affect ordering.
    /// </summary>
    public class WideRecord : OrderedRecord2, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric7;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric8;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double metric9;

        /// <summary>
        /// All nine metrics carry the same SettingProfile31 attribute. A new metric property would
        /// need the same attribute to be treated alike wherever that attribute is read.
        /// </summary>
        [SettingProfile31]
        public virtual double Metric1 => metric1;

        [SettingProfile31]
        public virtual double Metric2 => metric2;

        [SettingProfile31]
        public virtual double Metric3 => metric3;

        [SettingProfile31]
        public virtual double Metric4 => metric4;

        [SettingProfile31]
        public virtual double Metric5 => metric5;

        [SettingProfile31]
        public virtual double Metric6 => metric6;

        [SettingProfile31]
        public virtual double Metric7 => metric7;

        [SettingProfile31]
        public virtual double Metric8 => metric8;

        [SettingProfile31]
        public virtual double Metric9 => metric9;

        /// <summary>
        /// The metrics are assigned in the same order as the parameters. Swapping two arguments of
        /// the same double type at a call site compiles without error, so keep call sites matched
        /// to this parameter order.
        /// </summary>
        public WideRecord(IComparable primaryKey, IComparable secondaryKey, int rank, double weight, double offset, int level, double metric1, double metric2, double metric3, double metric4, double metric5, double metric6, double metric7, double metric8, double metric9)
            : base(primaryKey, secondaryKey, rank, weight, offset, level)
        {
            this.metric1 = metric1;
            this.metric2 = metric2;
            this.metric3 = metric3;
            this.metric4 = metric4;
            this.metric5 = metric5;
            this.metric6 = metric6;
            this.metric7 = metric7;
            this.metric8 = metric8;
            this.metric9 = metric9;
        }
    }
    /// <summary>
    /// Same shape as WideRecord, with nine doubles. Its properties are tagged SettingProfile32
    /// instead of SettingProfile31, and that tag is the only difference between the two classes
    /// apart from the names.
    /// </summary>
    public class ScoredRecord : OrderedRecord2, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score7;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score8;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double score9;

        /// <summary>
        /// Each score property carries SettingProfile32.
        /// </summary>
        [SettingProfile32]
        public virtual double Score1 => score1;

        [SettingProfile32]
        public virtual double Score2 => score2;

        [SettingProfile32]
        public virtual double Score3 => score3;

        [SettingProfile32]
        public virtual double Score4 => score4;

        [SettingProfile32]
        public virtual double Score5 => score5;

        [SettingProfile32]
        public virtual double Score6 => score6;

        [SettingProfile32]
        public virtual double Score7 => score7;

        [SettingProfile32]
        public virtual double Score8 => score8;

        [SettingProfile32]
        public virtual double Score9 => score9;

        /// <summary>
        /// Passes the six shared values to the base and stores the nine scores without checking
        /// them, so NaN and infinities are kept as given.
        /// </summary>
        public ScoredRecord(IComparable primaryKey, IComparable secondaryKey, int rank, double weight, double offset, int level, double score1, double score2, double score3, double score4, double score5, double score6, double score7, double score8, double score9)
            : base(primaryKey, secondaryKey, rank, weight, offset, level)
        {
            this.score1 = score1;
            this.score2 = score2;
            this.score3 = score3;
            this.score4 = score4;
            this.score5 = score5;
            this.score6 = score6;
            this.score7 = score7;
            this.score8 = score8;
            this.score9 = score9;
        }
    }
    /// <summary>
    /// Adds two strings, an int and thirteen doubles. None of its properties carry an attribute,
    /// unlike the numeric properties in the classes above.
    /// </summary>
    public class TaggedRecord : OrderedRecord2, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string title;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string subtitle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int revision;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading7;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading8;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading9;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading11;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading12;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double reading13;

        /// <summary>
        /// Revision is kept apart from the base Rank and Level and plays no part in CompareTo.
        /// </summary>
        public virtual string Title => title;

        public virtual string Subtitle => subtitle;

        public virtual int Revision => revision;

        public virtual double Reading1 => reading1;

        public virtual double Reading2 => reading2;

        public virtual double Reading3 => reading3;

        public virtual double Reading4 => reading4;

        public virtual double Reading5 => reading5;

        public virtual double Reading6 => reading6;

        public virtual double Reading7 => reading7;

        public virtual double Reading8 => reading8;

        public virtual double Reading9 => reading9;

        public virtual double Reading10 => reading10;

        public virtual double Reading11 => reading11;

        public virtual double Reading12 => reading12;

        public virtual double Reading13 => reading13;

        /// <summary>
        /// Twenty-two parameters, of which the last thirteen are doubles in a row. Only their
        /// position tells reading1 from reading13, so call sites must keep that order.
        /// </summary>
        public TaggedRecord(IComparable primaryKey, IComparable secondaryKey, int rank, double weight, double offset, int level, string title, string subtitle, int revision, double reading1, double reading2, double reading3, double reading4, double reading5, double reading6, double reading7, double reading8, double reading9, double reading10, double reading11, double reading12, double reading13)
            : base(primaryKey, secondaryKey, rank, weight, offset, level)
        {
            this.title = title;
            this.subtitle = subtitle;
            this.revision = revision;
            this.reading1 = reading1;
            this.reading2 = reading2;
            this.reading3 = reading3;
            this.reading4 = reading4;
            this.reading5 = reading5;
            this.reading6 = reading6;
            this.reading7 = reading7;
            this.reading8 = reading8;
            this.reading9 = reading9;
            this.reading10 = reading10;
            this.reading11 = reading11;
            this.reading12 = reading12;
            this.reading13 = reading13;
        }
    }
    /// <summary>
    /// Adds two strings, an int and sixteen doubles. Like TaggedRecord its properties carry no
    /// attributes, and its extra values are ignored by CompareTo.
    /// </summary>
    public class DetailedRecord : OrderedRecord2, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string code;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int sequence;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample7;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample8;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample9;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample11;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample12;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample13;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample14;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample15;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sample16;

        /// <summary>
        /// Code and Description are returned as stored, including null, because the constructor
        /// does not check them.
        /// </summary>
        public virtual string Code => code;

        public virtual string Description => description;

        public virtual int Sequence => sequence;

        public virtual double Sample1 => sample1;

        public virtual double Sample2 => sample2;

        public virtual double Sample3 => sample3;

        public virtual double Sample4 => sample4;

        public virtual double Sample5 => sample5;

        public virtual double Sample6 => sample6;

        public virtual double Sample7 => sample7;

        public virtual double Sample8 => sample8;

        public virtual double Sample9 => sample9;

        public virtual double Sample10 => sample10;

        public virtual double Sample11 => sample11;

        public virtual double Sample12 => sample12;

        public virtual double Sample13 => sample13;

        public virtual double Sample14 => sample14;

        public virtual double Sample15 => sample15;

        public virtual double Sample16 => sample16;

        /// <summary>
        /// The six base values come first, followed by code, description, sequence and then sample1
        /// to sample16 in order.
        /// </summary>
        public DetailedRecord(IComparable primaryKey, IComparable secondaryKey, int rank, double weight, double offset, int level, string code, string description, int sequence, double sample1, double sample2, double sample3, double sample4, double sample5, double sample6, double sample7, double sample8, double sample9, double sample10, double sample11, double sample12, double sample13, double sample14, double sample15, double sample16)
            : base(primaryKey, secondaryKey, rank, weight, offset, level)
        {
            this.code = code;
            this.description = description;
            this.sequence = sequence;
            this.sample1 = sample1;
            this.sample2 = sample2;
            this.sample3 = sample3;
            this.sample4 = sample4;
            this.sample5 = sample5;
            this.sample6 = sample6;
            this.sample7 = sample7;
            this.sample8 = sample8;
            this.sample9 = sample9;
            this.sample10 = sample10;
            this.sample11 = sample11;
            this.sample12 = sample12;
            this.sample13 = sample13;
            this.sample14 = sample14;
            this.sample15 = sample15;
            this.sample16 = sample16;
        }
    }
    public partial class PairedRecord : SortableRecord, IPointShape, IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure, IMeasurable
    {
        /// <summary>
        /// Holds six doubles on top of the values handled by the SortableRecord constructor. That
        /// constructor receives only the keys, rank and weight, so offset and level are not passed
        /// from here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double gain1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double gain2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double gain3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double gain4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double gain5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double gain6;

        /// <summary>
        /// Gain1 to Gain3 are tagged SettingProfile01.
        /// </summary>
        [SettingProfile01]
        public virtual double Gain1 => gain1;

        [SettingProfile01]
        public virtual double Gain2 => gain2;

        [SettingProfile01]
        public virtual double Gain3 => gain3;

        /// <summary>
        /// Gain4 to Gain6 are tagged SettingProfile13, which splits the six gains into two groups
        /// of three. Moving a gain between groups means changing its attribute.
        /// </summary>
        [SettingProfile13]
        public virtual double Gain4 => gain4;

        [SettingProfile13]
        public virtual double Gain5 => gain5;

        [SettingProfile13]
        public virtual double Gain6 => gain6;

        /// <summary>
        /// Passes four values to the SortableRecord constructor, which runs before the gains are
        /// stored. The six gains are not checked before they are assigned.
        /// </summary>
        public PairedRecord(IComparable primaryKey, IComparable secondaryKey, int rank, double weight, double gain1, double gain2, double gain3, double gain4, double gain5, double gain6)
            : base(primaryKey, secondaryKey, rank, weight)
        {
            this.gain1 = gain1;
            this.gain2 = gain2;
            this.gain3 = gain3;
            this.gain4 = gain4;
            this.gain5 = gain5;
            this.gain6 = gain6;
        }
    }
}
