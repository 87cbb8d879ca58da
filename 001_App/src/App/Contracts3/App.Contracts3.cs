/*
 * Defines the base records and contracts used elsewhere. EntityBase gives every record a fresh
 * Guid, a description, a type-keyed attribute collection, labels and an attribute map, and exposes
 * the same fields again under IEntity's names, so either name reads and writes one value.
 * QueryConfig holds tag filters, type and field lists, paging and depth limits with fixed
 * defaults. NamedValue is a keyed value whose equality, hash, ordering and string form all come
 * from Key, and it can list the public static instances a subclass declares. TypeKeyedCollection
 * keys each Attribute2 by its runtime type, so it holds at most one item per concrete type.
 */
using System.Collections.Generic;
using System.Linq;
using Resources;
using static System.Reflection.BindingFlags;
using System.Reflection;
using System;
using System.Collections.ObjectModel;
using Configuration;

namespace App.Contracts3
{
    public abstract class QueryConfig:IRecord
    {
        public virtual List<string> IncludedTags { get=> includedTags; set {includedTags=value;} }
        private List<string> includedTags=new List<string>();
        public virtual List<string> ExcludedTags { get=> excludedTags; set {excludedTags=value;} }
        private List<string> excludedTags=new List<string>();
        public virtual List<string> RequiredTags { get=> requiredTags; set {requiredTags=value;} }
        /// <summary>
        /// RequiredTags starts with one entry, while the other tag lists start empty.
        /// </summary>
        private List<string> requiredTags=new List<string>(){StringTable.DefaultRequiredTag()};
        public virtual List<string> ForbiddenTags { get=> forbiddenTags; set {forbiddenTags=value;} }
        private List<string> forbiddenTags=new List<string>();
        public virtual List<Type> EntityTypes { get=> entityTypes; set {entityTypes=value;} }
        private List<Type> entityTypes=new List<Type>();
        public virtual List<string> SearchFields { get=> searchFields; set {searchFields=value;} }
        private List<string> searchFields=new List<string>();
        public virtual int PageSize { get=> pageSize; set {pageSize=value;} }
        /// <summary>
        /// PageSize, PageIndex and MaxDepth all start at int.MaxValue, and Weight starts at
        /// double.MinValue.
        /// </summary>
        private int pageSize=int.MaxValue;
        public virtual int PageIndex { get=> pageIndex; set {pageIndex=value;} }
        private int pageIndex=int.MaxValue;
        public virtual double Weight { get=> weight; set {weight=value;} }
        private double weight=double.MinValue;
        public virtual HashSet<PrecisionOptions> Triggers { get=> triggers; set {triggers=value;} }
        private HashSet<PrecisionOptions> triggers=new HashSet<PrecisionOptions>();
        public virtual int MaxDepth { get=> maxDepth; set {maxDepth=value;} }
        private int maxDepth=int.MaxValue;
        public virtual HashSet<LimitOptions> Steps { get=> steps; set {steps=value;} }
        private HashSet<LimitOptions> steps=new HashSet<LimitOptions>();
        public virtual bool IsEnabled { get=> isEnabled; set {isEnabled=value;} }
        private bool isEnabled=true;
    }
    /// <summary>
    /// The list is itself an entity with its own id and tags; Entries starts empty and holds only
    /// IEntity types.
    /// </summary>
    public class EntityList<T>:EntityBase, IValidatable, IEntity, IRecord where T:IEntity
    {
        public List<T> Entries { get=> entries; set {entries=value;} }
        private List<T> entries=new List<T>();
    }
    public class EntityBase:IEntity, IRecord, ModelBases.ElementFilterItem
    {
        public virtual Guid UniqueId { get=> uniqueId; set {uniqueId=value;} }
        private Guid uniqueId=Guid.NewGuid();
        public virtual string Description { get=> description; set {description=value;} }
        private string description=StringTable.Text010();
        public virtual TypeKeyedCollection Collection { get=> collection; set {collection=value;} }
        private TypeKeyedCollection collection=new TypeKeyedCollection();
        public virtual HashSet<string> Labels { get=> labels; set {labels=value;} }
        private HashSet<string> labels=new HashSet<string>();
        public virtual Dictionary<string, object> Attributes2 { get=> attributes; set {attributes=value;} }
        private Dictionary<string, object> attributes=new Dictionary<string, object>();
        // IEntity's members stand here under other names.
        public virtual Guid Id { get=> UniqueId; set {UniqueId=value;} }
        public virtual string Name { get=> Description; set {Description=value;} }
        /// <summary>
        /// Origin and Collection share one field, so assigning either replaces the collection seen
        /// through both.
        /// </summary>
        public virtual TypeKeyedCollection Origin { get=> Collection; set {Collection=value;} }
        public virtual HashSet<string> Tags { get=> Labels; set {Labels=value;} }
        public virtual Dictionary<string, object> Extras { get=> Attributes2; set {Attributes2=value;} }
        // The family loader (part 007's file) takes a record as an ElementFilterItem and names it by
        // identifier: a record's identifier is its id.
        string ModelBases.ElementFilterItem.Identifier => Id.ToString();
    }
    public class DefaultQuery:QueryConfig{}
    public class CallbackSet:IRecord
    {
        public virtual System.Func<string, object, string> Formatter { get=> formatter; set {formatter=value;} }
        /// <summary>
        /// All four callbacks start null; invoking one that was never set throws
        /// NullReferenceException.
        /// </summary>
        private System.Func<string, object, string> formatter=null;
        public virtual System.Func<string, object, bool> Filter { get=> filter; set {filter=value;} }
        private System.Func<string, object, bool> filter=null;
        public virtual System.Func<string, object, bool> Validator { get=> validator; set {validator=value;} }
        private System.Func<string, object, bool> validator=null;
        public virtual System.Func<string, object, string> Normalizer { get=> normalizer; set {normalizer=value;} }
        private System.Func<string, object, string> normalizer=null;
    }
    public class ExportOptions:IRecord
    {
        public virtual bool IsActive { get=> isActive; set {isActive=value;} }
        private bool isActive=true;
        public virtual string Alias { get=> alias; set {alias=value;} }
        private string alias;
    }
    public class DefaultEntity:EntityBase, DynamicSource, ColumnSource, IRecord
    {
    }
    public abstract class NamedValue:IRecord, IKey, System.IComparable<IKey>, IDescribed
    {
        public virtual string Key { get=> key; private set {key=value;} }
        private string key;
        /// <summary>
        /// An empty stored label falls back to Key: a subclass built as new X("k") with the default
        /// "" shows "k".
        /// </summary>
        public virtual string DisplayLabel { get=>displayLabel.Length>0?displayLabel:Key; private set {displayLabel=value;} }
        private string displayLabel=StringTable.Text010();
        public virtual string Code => Key;
        public virtual string Label => DisplayLabel;
        protected NamedValue(string key, string displayLabel=""){Key=key; this.displayLabel=displayLabel; }
        public override string ToString(){return Key; }
        /// <summary>
        /// Equality needs the same runtime type and key, so two subclasses both keyed "a" are
        /// unequal even though their hash codes match.
        /// </summary>
        public override bool Equals(object obj){var other=obj as NamedValue; if(other==null)return false; return GetType().Equals(obj.GetType())&&Key.Equals(other.Key); }
        public override int GetHashCode(){return Key.GetHashCode(); }
        /// <summary>
        /// Comparison uses the other key's Code; a null other yields a null string, which
        /// String.CompareTo ranks below any key.
        /// </summary>
        public int CompareTo(IKey other){return Key.CompareTo(other?.Code); }
        /// <summary>
        /// Unlike Equals, this works on any IKey, compares Code instead of Key, and returns false
        /// when either side is null.
        /// </summary>
        public static bool IsSameItem(IKey first, IKey second){if(first==null||second==null)return false; return first.GetType().Equals(second.GetType())&&first.Code.Equals(second.Code); }
        /// <summary>
        /// Reads only public static fields declared on T itself, not inherited ones, passing null
        /// as the instance; every such field must hold a T, or the lazy Cast throws
        /// InvalidCastException when enumerated.
        /// </summary>
        public static IEnumerable<T> GetDeclaredStatics<T>() where T:NamedValue{return typeof(T).GetFields(DeclaredOnly|Static|Public).Select(q=>q.GetValue(null)).Cast<T>(); }
    }
    public class TypeKeyedCollection:System.Collections.ObjectModel.KeyedCollection<System.Type, Attribute2>, IRecord
    {
        public TypeKeyedCollection(){}
        /// <summary>
        /// Copies the non-null items of another collection, skipping a null source or one with no
        /// lookup dictionary or entries.
        /// </summary>
        public TypeKeyedCollection(TypeKeyedCollection other){if(other!=null&&other.Dictionary!=null&&other.Dictionary.Count>0)other.Dictionary.Values.Where(q=>q!=null).ToList().ForEach(q=>Add(q)); }
        /// <summary>
        /// Null items are skipped; two items of the same runtime type make Add throw
        /// ArgumentException for the duplicate key.
        /// </summary>
        public TypeKeyedCollection(List<Attribute2> items){items.Where(q=>q!=null).ToList().ForEach(q=>Add(q)); }
        /// <summary>
        /// Finds the position of an item with the same runtime type: at -1 it appends, otherwise
        /// SetItem replaces that slot in place. It returns true in both cases.
        /// </summary>
        public bool AddOrReplace(Attribute2 item){var index=Items.Select(q=>q.GetType()).ToList().IndexOf(item.GetType()); if(index==-1)Add(item); else SetItem(index, item); return true; }
        /// <summary>
        /// The key is the runtime type, so two LabelledItem instances both map to
        /// typeof(LabelledItem).
        /// </summary>
        protected override Type GetKeyForItem(Attribute2 item){ return item.GetType(); }}
    public class LabelledItem:IDescribed2, Attribute2, IRecord
    {
        public virtual string Caption { get=> caption; set {caption=value;} }
        private string caption;
        /// <summary>
        /// Description is a read-only mirror of Caption.
        /// </summary>
        public virtual string Description => Caption;
    }
}
