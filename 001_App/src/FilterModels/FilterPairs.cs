/*
 * Plain data records for filter setup: two pair types each carry four text fields and two element
 * filters, ValueRange holds a pair of doubles, and LayerDefinition groups text, a list of ranges,
 * one filter and a Priority. Every backing field is built by its initializer on each new instance,
 * so each instance starts with its own default filter objects and Ranges list rather than shared
 * ones. Properties read and write the fields directly with no checks, so any value, null included,
 * is stored as given.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Codes;
using App.Contracts3;
using FilterModel;
using Model.Rows;
using Resources;
using Rules;

namespace FilterModels
{
	public partial class SourceFilterPair : IPairedRow, IPrefixed, IRecord
	{
		/// <summary>
		/// Title and Label start from StringTable.Text010(), called once per field as each instance
		/// is built, while Caption and Notes start as null, so readers of those two must allow for
		/// null.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Title = StringTable.Text010();
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Label = StringTable.Text010();
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Caption = null;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Notes = null;
		
		/// <summary>
		/// Default primary filter is an ElementSelection2 whose rule list holds a FlagOptions entry
		/// followed by an ElementIdSet with one fixed id.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private IElementFilter _PrimaryFilter = new ElementSelection2
		{
			Dir = new List<FilterRule2>
			{
				new FlagOptions(),
				new ElementIdSet { Ids = new HashSet<long> { -2008044L } }
			}
		};
		
		/// <summary>
		/// Differs from the primary default by also setting Record to a new ExtraRecord and by
		/// listing two fixed ids instead of one.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private IElementFilter _SecondaryFilter = new ElementSelection2
		{
			Record = new ExtraRecord(),
			Dir = new List<FilterRule2>
			{
				new FlagOptions(),
				new ElementIdSet { Ids = new HashSet<long> { -2000011L, -2000032L } }
			}
		};
		
		
		public	virtual		string												Title												{ get => _Title; set => _Title = value; }
		
		
		public	virtual		string												Label												{ get => _Label; set => _Label = value; }
		
		
		public	virtual		string												Caption												{ get => _Caption; set => _Caption = value; }
		
		
		public	virtual		string												Notes												{ get => _Notes; set => _Notes = value; }
		
		
		/// <summary>
		/// Assigning replaces the whole filter object, so the default built above is no longer held
		/// by this pair.
		/// </summary>
		public	virtual		IElementFilter										PrimaryFilter										{ get => _PrimaryFilter; set => _PrimaryFilter = value; }
		
		
		public	virtual		IElementFilter										SecondaryFilter										{ get => _SecondaryFilter; set => _SecondaryFilter = value; }

		/// <summary>
		/// Empty body; all defaults come from the field initializers, which run before it.
		/// </summary>
		public SourceFilterPair()
		{

		}
	}
	
	public partial class TargetFilterPair : IPairedRow, IPrefixed, IRecord
	{
		/// <summary>
		/// Same layout as SourceFilterPair under other names: Heading and Tag from
		/// StringTable.Text010(), Subheading and Remarks null.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Heading = StringTable.Text010();
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Tag = StringTable.Text010();
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Subheading = null;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Remarks = null;
		
		/// <summary>
		/// Same shape as the source primary default but with a different single id.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private IElementFilter _LeftFilter = new ElementSelection2
		{
			Dir = new List<FilterRule2>
			{
				new FlagOptions(),
				new ElementIdSet { Ids = new HashSet<long> { -2008000L } }
			}
		};
		
		/// <summary>
		/// Built with the same record type and the same two ids as SourceFilterPair's secondary
		/// default, yet as a separate object for each instance.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private IElementFilter _RightFilter = new ElementSelection2
		{
			Record = new ExtraRecord(),
			Dir = new List<FilterRule2>
			{
				new FlagOptions(),
				new ElementIdSet { Ids = new HashSet<long> { -2000011L, -2000032L } }
			}
		};
		
		
		public	virtual		string												Heading												{ get => _Heading; set => _Heading = value; }
		
		
		public	virtual		string												Tag													{ get => _Tag; set => _Tag = value; }
		
		
		public	virtual		string												Subheading											{ get => _Subheading; set => _Subheading = value; }
		
		
		public	virtual		string												Remarks												{ get => _Remarks; set => _Remarks = value; }
		
		
		public	virtual		IElementFilter										LeftFilter											{ get => _LeftFilter; set => _LeftFilter = value; }
		
		
		public	virtual		IElementFilter										RightFilter											{ get => _RightFilter; set => _RightFilter = value; }

		public TargetFilterPair()
		{

		}
	}
	
	/// <summary>
	/// Both bounds default to 0.0 and the setters store any value, so nothing here keeps MinValue
	/// at or below MaxValue.
	/// </summary>
	public class ValueRange : IRecord
	{
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private double _MinValue = 0.0;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private double _MaxValue = 0.0;
		
		
		public	virtual		double												MinValue											{ get => _MinValue; set => _MinValue = value; }
		
		
		public	virtual		double												MaxValue											{ get => _MaxValue; set => _MaxValue = value; }

		public ValueRange()
		{

		}
	}
	
	public partial class LayerDefinition : IFallbackRow, IPrefixed, IRecord
	{
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Name = StringTable.Text010();
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Code = StringTable.Text010();
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _Description = null;
		
		/// <summary>
		/// Starts as an empty list rather than null, so ranges can be added at once; the setter can
		/// still replace it with null.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private List<ValueRange> _Ranges = new List<ValueRange>();
		
		/// <summary>
		/// The default holds only a FlagOptions rule and, unlike the pair types, no ElementIdSet.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private IElementFilter _Filter = new ElementSelection2
		{
			Dir = new List<FilterRule2>
			{
				new FlagOptions()
			}
		};
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Priority _Kind = Priority.Low;
		
		
		public	virtual		string												Name												{ get => _Name; set => _Name = value; }
		
		
		public	virtual		string												Code												{ get => _Code; set => _Code = value; }
		
		
		public	virtual		string												Description											{ get => _Description; set => _Description = value; }
		
		
		public	virtual		List<ValueRange>									Ranges												{ get => _Ranges; set => _Ranges = value; }
		
		
		public	virtual		IElementFilter										Filter												{ get => _Filter; set => _Filter = value; }
		
		
		public	virtual		Priority											Kind												{ get => _Kind; set => _Kind = value; }

		public LayerDefinition()
		{

		}
	}
}
