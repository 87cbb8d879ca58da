/*
 * Data records for room export: RoomInfo gathers a Revit Room with its number, name, Level, XYZ
 * points and ElementIds; SegmentRule stores an Alignment mode, two KeyValueItem targets and four
 * flags; ElementDistance pairs an Element with a double distance. All members are field-backed
 * properties with no checks, and backing fields are hidden from the debugger.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;
using App.Options;
using Model.Groups;

namespace RoomExport
{
	public class RoomInfo
	{
		/// <summary>
		/// Room, number, name and level start as null; nothing in this class reads them from the
		/// Room, so each has to be assigned on its own.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Room _Room = null;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _RoomNumber = null;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private string _RoomName = null;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Level _LevelRef = null;
		
		/// <summary>
		/// Points and ElementIds start as empty lists, so they can be appended to without a null
		/// check unless a setter has replaced them with null.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private List<XYZ> _Points = new List<XYZ>();
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private List<ElementId> _ElementIds = new List<ElementId>();
		
		
		public	virtual		Room												Room												{ get => _Room; set => _Room = value; }
		
		
		public	virtual		string												RoomNumber											{ get => _RoomNumber; set => _RoomNumber = value; }
		
		
		public	virtual		string												RoomName											{ get => _RoomName; set => _RoomName = value; }
		
		
		public	virtual		Level												LevelRef											{ get => _LevelRef; set => _LevelRef = value; }
		
		
		/// <summary>
		/// Setting Points stores the caller's list reference, so later changes to that list show
		/// through this property.
		/// </summary>
		public	virtual		List<XYZ>											Points												{ get => _Points; set => _Points = value; }
		
		
		public	virtual		List<ElementId>										ElementIds											{ get => _ElementIds; set => _ElementIds = value; }

		public RoomInfo()
		{

		}
	}
	
	public partial class SegmentRule : IRecord
	{
		/// <summary>
		/// Mode defaults to Alignment.Center, both targets to null, and all four flags to false.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Alignment _Mode = Alignment.Center;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private KeyValueItem _PrimaryTarget = null;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private KeyValueItem _SecondaryTarget = null;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _IsEnabled = false;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _IsVisible = false;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _IsLocked = false;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private bool _IsHidden = false;
		
		
		public	virtual		Alignment											Mode												{ get => _Mode; set => _Mode = value; }
		
		
		public	virtual		KeyValueItem										PrimaryTarget										{ get => _PrimaryTarget; set => _PrimaryTarget = value; }
		
		
		public	virtual		KeyValueItem										SecondaryTarget										{ get => _SecondaryTarget; set => _SecondaryTarget = value; }
		
		
		public	virtual		bool												IsEnabled											{ get => _IsEnabled; set => _IsEnabled = value; }
		
		
		public	virtual		bool												IsVisible											{ get => _IsVisible; set => _IsVisible = value; }
		
		
		public	virtual		bool												IsLocked											{ get => _IsLocked; set => _IsLocked = value; }
		
		
		public	virtual		bool												IsHidden											{ get => _IsHidden; set => _IsHidden = value; }

		public SegmentRule()
		{

		}
	}
	
	public class ElementDistance
	{
		/// <summary>
		/// With no initializers, Element starts as null and Distance as 0.0 from default field
		/// values.
		/// </summary>
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private Element _Element;
		
		[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
		private double _Distance;
		
		
		/// <summary>
		/// Unlike the other records in this file, these properties are not virtual, so a subclass
		/// cannot override them.
		/// </summary>
		public				Element												Element												{ get => _Element; set => _Element = value; }
		
		
		public				double												Distance											{ get => _Distance; set => _Distance = value; }

		public ElementDistance()
		{

		}
	}
}
