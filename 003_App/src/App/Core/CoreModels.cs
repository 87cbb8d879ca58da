/*
 * Defines the core data models: a query option bag, an entity base that carries an id, name, typed
 * components, tags and free-form properties, named values compared by key and runtime type, and
 * small generic tuple holders. Each class keeps its state in a private field behind a virtual
 * property, so subclasses can intercept reads and writes. Entities hold a ComponentCollection,
 * which stores at most one attribute per concrete runtime type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Contouring.Text;

namespace App.Core {
	/// <summary>
	/// A fresh instance has empty lists and sets, except Sources, plus Limit, Offset and Priority
	/// at int.MaxValue and Threshold at double.MinValue (the most negative double), until callers
	/// assign other values.
	/// </summary>
	public abstract class QueryOptions : IValued {
		public virtual List<string> Includes { get => includes; set => includes = value; }
		public virtual List<string> Excludes { get => excludes; set => excludes = value; }
		public virtual List<string> Sources { get => sources; set => sources = value; }
		public virtual List<string> Keys { get => keys; set => keys = value; }
		public virtual List<Type> Types { get => types; set => types = value; }
		public virtual List<string> Names { get => names; set => names = value; }
		public virtual int Limit { get => limit; set => limit = value; }
		public virtual int Offset { get => offset; set => offset = value; }
		public virtual double Threshold { get => threshold; set => threshold = value; }
		/// <summary>
		/// Tolerance does not override Equals, so this set compares by reference and keeps two
		/// tolerances with equal Name and Epsilon as separate entries.
		/// </summary>
		public virtual HashSet<Tolerance> Tolerances { get => tolerances; set => tolerances = value; }
		public virtual int Priority { get => priority; set => priority = value; }
		public virtual HashSet<Limit> Limits { get => limits; set => limits = value; }
		public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }

		private List<string> includes = new List<string>();
		private List<string> excludes = new List<string>();
		/// <summary>
		/// Each instance gets its own new list, seeded with one entry from the string table.
		/// </summary>
		private List<string> sources = new List<string> { StringTable.GetDefaultSource() };
		private List<string> keys = new List<string>();
		private List<Type> types = new List<Type>();
		private List<string> names = new List<string>();
		private int limit = int.MaxValue;
		private int offset = int.MaxValue;
		private double threshold = double.MinValue;
		private HashSet<Tolerance> tolerances = new HashSet<Tolerance>();
		private int priority = int.MaxValue;
		private HashSet<Limit> limits = new HashSet<Limit>();
		private bool isEnabled = true;
	}

	/// <summary>
	/// Items is constrained to resettable elements and starts as an empty list for each instance.
	/// </summary>
	public class EntityList<TItem> : EntityBase, IEntityContainer, IResettable, IValued where TItem : IResettable {
		public List<TItem> Items { get => items; set => items = value; }
		private List<TItem> items = new List<TItem>();
	}
	public class EntityBase : IResettable, IValued {
		public virtual Guid Id { get => id; set => id = value; }
		public virtual string Name { get => name; set => name = value; }
		public virtual ComponentCollection Components { get => components; set => components = value; }
		public virtual HashSet<string> Tags { get => tags; set => tags = value; }
		public virtual Dictionary<string , object> Properties { get => properties; set => properties = value; }

		/// <summary>
		/// A new Guid is generated per instance, so two default-constructed entities never share an
		/// Id unless one is assigned.
		/// </summary>
		private Guid id = Guid.NewGuid();
		private string name = StringTable.GetString1();
		private ComponentCollection components = new ComponentCollection();
		private HashSet<string> tags = new HashSet<string>();
		private Dictionary<string , object> properties = new Dictionary<string , object>();

		/// <summary>
		/// These explicit interface members forward to the virtual properties, so a subclass
		/// override is also seen by callers holding an IResettable.
		/// </summary>
		string IResettable.Name => Name;
		ComponentCollection IResettable.Components => Components;
		Dictionary<string , object> IResettable.Properties => Properties;
	}

	public class QueryConfig : QueryOptions { }

	/// <summary>
	/// All four delegates start null, so callers must check them before invoking.
	/// </summary>
	public class ValueConverters : IValued {
		public virtual Func<string , object , string> Formatter { get => formatter; set => formatter = value; }
		public virtual Func<string , object , bool> Filter { get => filter; set => filter = value; }
		public virtual Func<string , object , bool> Validator { get => validator; set => validator = value; }
		public virtual Func<string , object , string> Renderer { get => renderer; set => renderer = value; }

		private Func<string , object , string> formatter;
		private Func<string , object , bool> filter;
		private Func<string , object , bool> validator;
		private Func<string , object , string> renderer;
	}
	public class ReportOptions : IValued {
		public virtual bool IsRequired { get => isRequired; set => isRequired = value; }
		public virtual string Title { get => title; set => title = value; }
		private bool isRequired = true;
		private string title;
	}

	public class EntityRecord : EntityBase, IConfigSection, ConfigSource, IValued { }
	public abstract class NamedValue : IValued , IKeyed, IComparable<IKeyed>, IAmount {
		public virtual string Key { get => key; private set => key = value; }
		public virtual string DisplayName {
			// Falls back to Key when the display text is empty: new X("size") shows "size", while
			// new X("size", "Size") shows "Size".
			get => displayName.Length > 0 ? displayName : Key;
			private set => displayName = value;
		}
		private string key;
		private string displayName = StringTable.GetString1();
		protected NamedValue ( string key , string displayText = "" ) {
			Key = key;
			// Writes the field directly, replacing the value from the field initializer with the
			// argument, which defaults to an empty string.
			displayName = displayText;
		}
		public override string ToString () => Key;
		public override bool Equals ( object obj ) {
			NamedValue _other = obj as NamedValue;
			if ( _other == null ) return false;
			// Equality needs the exact same runtime type as well as equal keys, so two different
			// subclasses that share a key are not equal.
			if ( GetType().Equals( obj.GetType() ) ) return Key.Equals( _other.Key );
			return false;
		}
		public override int GetHashCode () => Key.GetHashCode();
		/// <summary>
		/// A null other passes a null key, and string.CompareTo(null) returns 1, so null sorts
		/// before every value.
		/// </summary>
		public int CompareTo ( IKeyed other ) => Key.CompareTo( other?.Key );
		public static bool AreEquivalent
			( IKeyed first , IKeyed second ) {
			if ( first == null || second == null ) return false;
			// Same rule as Equals: both non-null, identical runtime type, equal keys.
			if ( first.GetType().Equals( second.GetType() ) ) return first.Key.Equals( second.Key );
			return false;
		}
		/// <summary>
		/// Reads only public static fields declared on T itself, not inherited ones, and casts each
		/// value to T; a public static field of another type makes Cast throw InvalidCastException
		/// when the sequence is enumerated.
		/// </summary>
		public static IEnumerable<T> GetAllDeclared<T> () where T: NamedValue => 
			typeof( T ).GetFields( BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static )
				.Select( field => field.GetValue( null ) ).Cast<T>();
	}

	/// <summary>
	/// Keyed by each item's runtime type, so adding a second item of the same concrete type through
	/// Add throws ArgumentException.
	/// </summary>
	public class ComponentCollection : KeyedCollection<Type , AttributeInfo>, IValued {
		public ComponentCollection () { }
		public ComponentCollection ( ComponentCollection source ) { 
			// Copies non-null items from the source's lookup dictionary, which is created only
			// once the source has items, so an empty source yields an empty collection.
			if( source != null && source.Dictionary != null && source.Dictionary.Count > 0 ) source.Dictionary.Values
				.Where( item => item != null )
				.ToList()
				.ForEach( item => Add( item ) );
		}
		/// <summary>
		/// Null items are skipped; two items of the same type in the list throw on the second Add.
		/// </summary>
		public ComponentCollection ( List<AttributeInfo> items ) => items
			.Where( item => item != null )
			.ToList()
			.ForEach( item => Add( item ) );

		public bool AddOrReplace ( AttributeInfo item ) {
			var _key = item.GetType();
			// A new type is appended at the end; an existing type is replaced at its current
			// index, so its position is preserved.
			if( !Contains( _key ) ) this.Add( item );
			else base.SetItem( IndexOf( this[ _key ] ) , item );
			// Returns true on both the add path and the replace path.
			return true;
		}
		protected override Type GetKeyForItem ( AttributeInfo item ) => item.GetType();
	}
	public class LabelledEntity : INamed, AttributeInfo, IValued {
		public virtual string Label { get => label; set => label = value; }
		private string label;
	}
	public class Tolerance : IValued {
		public virtual string Name { get => name; set => name = value; }
		public virtual double Epsilon { get => epsilon; set => epsilon = value; }
		/// <summary>
		/// Defaults to 1e-12 until assigned.
		/// </summary>
		private double epsilon = 1e-12;
		private string name;
	}
	public class Limit : IValued {
		public virtual string Label { get => label; set => label = value; }
		public virtual int MaxCount { get => maxCount; set => maxCount = value; }
		/// <summary>
		/// Starts at int.MaxValue until assigned.
		/// </summary>
		private int maxCount = int.MaxValue;
		private string label;
	}

	/// <summary>
	/// This holder and the Pair, Triple, Quad and Quint classes below are mutable containers whose
	/// fields start at default(T) until set.
	/// </summary>
	public class ValueHolder<TValue> : IValued , IRecord {
		public virtual TValue Value { get => value; set => this.value = value; }
		private TValue value;
	}
	public class Pair<TFirst , TSecond> : IValued , IRecord {
		public virtual TFirst First { get => first; set => first = value; }
		public virtual TSecond Second { get => second; set => second = value; }
		private TFirst first;
		private TSecond second;
	}
	public class Triple<TFirst , TSecond , TThird> : IValued , IRecord {
		public virtual TFirst First { get => first; set => first = value; }
		public virtual TSecond Second { get => second; set => second = value; }
		public virtual TThird Third { get => third; set => third = value; }
		private TFirst first;
		private TSecond second;
		private TThird third;
	}
	public class Quad<TFirst , TSecond , TThird , TFourth> : IValued , IRecord {
		public virtual TFirst First { get => first; set => first = value; }
		public virtual TSecond Second { get => second; set => second = value; }
		public virtual TThird Third { get => third; set => third = value; }
		public virtual TFourth Fourth { get => fourth; set => fourth = value; }
		private TFirst first;
		private TSecond second;
		private TThird third;
		private TFourth fourth;
	}
	public class Quint<TFirst , TSecond , TThird , TFourth , TFifth> : IValued , IRecord {
		public virtual TFirst First { get => first; set => first = value; }
		public virtual TSecond Second { get => second; set => second = value; }
		public virtual TThird Third { get => third; set => third = value; }
		public virtual TFourth Fourth { get => fourth; set => fourth = value; }
		public virtual TFifth Fifth { get => fifth; set => fifth = value; }
		private TFirst first;
		private TSecond second;
		private TThird third;
		private TFourth fourth;
		private TFifth fifth;
	}
}
