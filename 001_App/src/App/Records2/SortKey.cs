/*
 * Builds an immutable sort key with a low and a high bound, a label, a value type, a category, a
 * score and three opaque objects. CompareTo defines the order between these keys and other
 * orderable objects, using only the bounds, the label and the category. Score, Payload, Extra and
 * Tag ride along with the key but never change where it sorts. All values are set once in the
 * constructor and are only exposed through read-only properties.
 */
using App.Contracts3;
using App.Contracts2;
using App.Tracing;
using App.Trees;
using App.Styling;
using System;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using Autodesk.Revit.DB;
using System.ComponentModel;
using MongoDB.Bson.Serialization.Options;

namespace App.Records2 {
    public partial class SortKey : IMeasureTagged, IOrderable, IRecord, System.IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure {
        private readonly System.IComparable lowKey;
        private readonly System.IComparable highKey;
        private readonly string label;
        private readonly System.Type valueType;
        private readonly double score;
        private readonly ViewKindA category;
        private readonly object payload;
        private readonly object extra;
        private readonly object tag;

        public virtual object Payload { get => this.payload; }
        public virtual System.IComparable HighKey { get => this.highKey; }
        public virtual object Extra { get => this.extra; }
        public virtual System.IComparable LowKey { get => this.lowKey; }
        public virtual string Label3 { get => this.label; }
        public virtual object Tag { get => this.tag; }
        public virtual double Score { get => this.score; }
        public virtual System.Type ValueType { get => this.valueType; }
        public virtual ViewKindA Category { get => this.category; }

        /// <summary>
        /// Score is the only optional argument and defaults to 0; every other value must be passed,
        /// and none is checked for null.
        /// </summary>
        public SortKey(System.IComparable lowKey, System.IComparable highKey, string label, System.Type valueType, ViewKindA category, object payload, object extra, object tag, double score = 0) {
            this.lowKey = lowKey;
            this.highKey = highKey;
            this.label = label;
            this.valueType = valueType;
            this.category = category;
            this.payload = payload;
            this.extra = extra;
            this.tag = tag;
            this.score = score;
        }

        /// <summary>
        /// Compares HighKey first, then LowKey, then the label, then Category, and returns the
        /// first nonzero result. For example, two keys with equal bounds labelled "a" and "b" order
        /// by label, and Category decides only when the labels also match. Against an object that
        /// is not a SortKey, it compares the two type names instead.
        /// </summary>
        public int CompareTo(IOrderable obj) {
            if ((obj as SortKey) == null)
                return GetType().Name.CompareTo(obj.GetType().Name);
            var compVal = this.HighKey.CompareTo((obj as SortKey).HighKey);
            if (compVal == 0) {
                var compVal1 = this.LowKey.CompareTo((obj as SortKey).LowKey);
                if (compVal1 == 0) {
                    var compVal2 = this.Label3.CompareTo((obj as SortKey).Label3);
                    if (compVal2 == 0) {
                        return this.Category.CompareTo((obj as SortKey).Category);
                    } else {
                        return compVal2;
                    }
                } else {
                    return compVal1;
                }
            } else {
                return compVal;
            }
        }
    }
}
