/*
 * Holds four mutable string sets (labels, tags, aliases and keywords), a set of numeric weights
 * and a revision counter, each behind a virtual property. Two explicit conversions build an
 * instance from a single string or integer by placing its text in Labels.
 */
using System.Collections.Generic;
using App.Core;

namespace Annotations5
{
    public class TagSet : IValued
    {
        public virtual HashSet<string> Labels
        {
            get => labels;
            set => labels = value;
        }

        public virtual HashSet<string> Tags
        {
            get => tags;
            set => tags = value;
        }

        public virtual HashSet<string> Aliases
        {
            get => aliases;
            set => aliases = value;
        }

        public virtual HashSet<string> Keywords
        {
            get => keywords;
            set => keywords = value;
        }

        public virtual HashSet<double> Weights
        {
            get => weights;
            set => weights = value;
        }

        public virtual int Revision
        {
            get => revision;
            set => revision = value;
        }

        /// <summary>
        /// Every set starts empty rather than null, but the setters accept any value, including
        /// null.
        /// </summary>
        private HashSet<string> labels = new HashSet<string>();
        private HashSet<string> tags = new HashSet<string>();
        private HashSet<string> aliases = new HashSet<string>();
        private HashSet<string> keywords = new HashSet<string>();
        private HashSet<double> weights = new HashSet<double>();
        private int revision;

        public static explicit operator TagSet(string value)
        {
            // A null or empty string converts to a null TagSet, not to an instance with an empty
            // label set.
            if (string.IsNullOrEmpty(value)) return null;
            return new TagSet() { Labels = new HashSet<string>() { value } };
        }

        public static explicit operator TagSet(int value)
        {
            // Zero and negative values are not special-cased: (TagSet)42 gives Labels {"42"} and
            // (TagSet)0 gives Labels {"0"}.
            return new TagSet() { Labels = new HashSet<string>() { value.ToString() } };
        }
    }
}
