/*
 * Holds Revit elements and entries together with a source record, and defines three small value
 * keys built from long ids. The bundles only hold lists and a record and have no behaviour of
 * their own. Each key class compares by its id fields: Equals, GetHashCode and the == and !=
 * operators all follow the same rule. This lets instances work as dictionary or set keys. Every id
 * starts at -1 until it is assigned.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Projects
{
    /// <summary>
    /// The constructor creates both lists empty, so callers can add to them at once. Source stays
    /// null until it is assigned.
    /// </summary>
    public class ElementBundle
    {
        #region Properties
        public virtual System.Collections.Generic.List<Autodesk.Revit.DB.Element> Elements { get; set; }
        public virtual System.Collections.Generic.List<Materials.CurveSettings> Notes { get; set; }
        public virtual x49477a8d420d3da1.Record Source { get; set; }
        #endregion
        public ElementBundle()
        {
            Elements = new System.Collections.Generic.List<Autodesk.Revit.DB.Element>();
            Notes = new System.Collections.Generic.List<Materials.CurveSettings>();
        }
    }

    /// <summary>
    /// There is no constructor, so Items and Origin are null until they are set, and Items must be
    /// assigned before anything is added to it.
    /// </summary>
    public class ItemBundle
    {
        #region Properties
        public virtual System.Collections.Generic.List<Projects.LevelEntry> Items { get; set; }
        public virtual x49477a8d420d3da1.Record Origin { get; set; }
        #endregion
    }

    /// <summary>
    /// Both ids start at -1, so two freshly built pairs compare equal. The fields feed the hash
    /// code, so they must not change while an instance sits in a hash set or dictionary, or lookups
    /// will miss it.
    /// </summary>
    public class IdPair : Core.IHasKey, Core.IDescribable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long firstId = -1L;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long secondId = -1L;
        #region Properties
        public virtual long FirstId
        {
            get
            {
                return this.firstId;
            }
            set
            {
                this.firstId = value;
            }
        }
        public virtual long SecondId
        {
            get
            {
                return this.secondId;
            }
            set
            {
                this.secondId = value;
            }
        }
        #endregion
        public override bool Equals(System.Object obj)
        {
            // The check other == null runs the overloaded operator, which handles null with
            // reference checks and never calls Equals, so it does not recurse. Because the cast
            // uses as, a derived instance can equal a base one.
            Projects.IdPair other = obj as Projects.IdPair;
            if (other == null)
            {
                return false;
            }
            return this.FirstId == other.FirstId && this.SecondId == other.SecondId;
        }
        public override int GetHashCode()
        {
            // The ids are folded in with 17 and 23 in unchecked int arithmetic, so overflow wraps
            // instead of throwing. For FirstId 1 and SecondId 2: 17*23+1 = 392, then 392*23+2 =
            // 9018.
            int hash = 17;
            hash = (hash * 23) + this.FirstId.GetHashCode();
            hash = (hash * 23) + this.SecondId.GetHashCode();
            return hash;
        }
        public static bool operator ==(Projects.IdPair left, Projects.IdPair right)
        {
            // The same instance, or two nulls, counts as equal. Exactly one null counts as
            // unequal. Any other case defers to Equals.
            if (ReferenceEquals(left, right))
                return true;
            if (left is null || right is null)
                return false;
            return left.Equals(right);
        }
        public static bool operator !=(Projects.IdPair left, Projects.IdPair right) => !(left == right);
    }

    /// <summary>
    /// This names an element by its element id and document id. Equality and hashing follow the
    /// same scheme as IdPair, so the same rule against changing ids while the object is used as a
    /// key applies.
    /// </summary>
    public class ElementRef : Core.IDescribable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long elementId = -1L;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long documentId = -1L;
        #region Properties
        public virtual long ElementId
        {
            get
            {
                return this.elementId;
            }
            set
            {
                this.elementId = value;
            }
        }
        public virtual long DocumentId
        {
            get
            {
                return this.documentId;
            }
            set
            {
                this.documentId = value;
            }
        }
        #endregion
        public override bool Equals(System.Object obj)
        {
            Projects.ElementRef other = obj as Projects.ElementRef;
            if (other == null)
            {
                return false;
            }
            return this.ElementId == other.ElementId && this.DocumentId == other.DocumentId;
        }
        public override int GetHashCode()
        {
            int hash = 17;
            hash = (hash * 23) + this.ElementId.GetHashCode();
            hash = (hash * 23) + this.DocumentId.GetHashCode();
            return hash;
        }
        public static bool operator ==(Projects.ElementRef left, Projects.ElementRef right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (left is null || right is null)
                return false;
            return left.Equals(right);
        }
        public static bool operator !=(Projects.ElementRef left, Projects.ElementRef right) => !(left == right);
    }

    /// <summary>
    /// All three ids default to -1, but only PrimaryId and SecondaryId take part in comparison.
    /// </summary>
    public class TripleIdKey
    {
        #region Properties
        public virtual long SecondaryId { get; set; } = -1L;
        public virtual long PrimaryId { get; set; } = -1L;

        public virtual long TertiaryId { get; set; } = -1L;
        #endregion
        public override bool Equals(System.Object obj)
        {
            Projects.TripleIdKey other = obj as Projects.TripleIdKey;
            if (other == null)
            {
                return false;
            }
            // TertiaryId is left out here and in GetHashCode. Keys that differ only in TertiaryId
            // are therefore equal and share one dictionary entry.
            return this.PrimaryId == other.PrimaryId && this.SecondaryId == other.SecondaryId;
        }
        public override int GetHashCode()
        {
            int hash = 17;
            hash = (hash * 23) + this.PrimaryId.GetHashCode();
            hash = (hash * 23) + this.SecondaryId.GetHashCode();
            return hash;
        }

        // Define the equality operators
        public static bool operator ==(Projects.TripleIdKey left, Projects.TripleIdKey right)
        {
            // Use object.ReferenceEquals for reference equality check, but it's recommended to check null separately to avoid infinite recursion
            if (ReferenceEquals(left, right))
                return true;

            if (left is null || right is null)
                return false;  // One is null, the other is not

            return left.Equals(right);  // Use the Equals method defined in the class
        }

        /// <summary>
        /// This is defined as the negation of ==, so the two operators always give opposite
        /// results.
        /// </summary>
        public static bool operator !=(Projects.TripleIdKey left, Projects.TripleIdKey right)
        {
            return !(left == right);
        }
    }
}
