/*
 * Tag and type-mapping records. KeyedTags and TagCollection have the same shape, a key with a set
 * of values, and TypeLinks groups ITagged items, which both of them are, under a target Type.
 */
using System;
using System.Collections.Generic;

namespace Mapping
{
    public class KeyedTags : ModelBase, ITagged, ComponentHost, IIdentified
    {
        public virtual string Key { get; set; }
        /// <summary>
        /// A HashSet keeps each value once: adding a duplicate string returns false and leaves the
        /// set unchanged.
        /// </summary>
        public virtual HashSet<string> Values { get; set; }
        public KeyedTags()
        {
            Key = "";
            Values = new HashSet<string>();
        }
    }
    
    public class TagCollection : ModelBase, ITagged, ComponentHost, IIdentified
    {
        public virtual string Key { get; set; }
        public virtual HashSet<string> Values { get; set; }

        public TagCollection()
        {
            Key = "";
            Values = new HashSet<string>();
        }
    }
    
    public class TypeMapping : ModelBase
    {
        public virtual Type SourceType { get; set; }
        public virtual List<string> Names { get; set; } = new List<string>();
    }
    
    public class TypeLinks : ModelBase
    {
        public virtual Type TargetType { get; set; }
        public virtual List<ITagged> Links { get; set; } = new List<ITagged>();
    }
}
