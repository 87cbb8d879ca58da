/*
 * Holds a box as six double bounds (MinX to MaxZ), plus a 2D offset, a 2D scale and a 3D pivot,
 * each kept in a private field behind a virtual property. Every field starts at 0, and every
 * setter stores the value as given, with no range check, no check that a minimum is at most its
 * maximum, and no change call. Unlike the other RecordBase types in this namespace, it does not
 * list INotifyChanged among its interfaces.
 */
namespace Data.Measures
{
	using global::Core;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using System.Runtime.CompilerServices;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.UI.Selection;
	using Autodesk.Revit.UI;
	using Autodesk.Revit.DB.Structure;
	using RecordContracts;
	
	// visibility: public
	public class BoundingBox : RecordBase, IExtendedMeasureSet, IProperties, IDescribed2, IDescribable
	{
		//
		//  Constructors
		//
		public BoundingBox()
		{
		}
	
		/// <summary>
		/// Hidden from the debugger's variable view so that only the MinX property appears there;
		/// every backing field in this class carries the same attribute.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double minX = 0;
		
		/// <summary>
		/// Virtual, so a subclass may override the accessors. Callers cannot rely on MinX being at
		/// most MaxX, because neither setter compares the two.
		/// </summary>
		public virtual double MinX
		{
			get
			{
				return minX;
			}
			set
			{
				minX = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double minY = 0;
		
		public virtual double MinY
		{
			get
			{
				return minY;
			}
			set
			{
				minY = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double minZ = 0;
		
		public virtual double MinZ
		{
			get
			{
				return minZ;
			}
			set
			{
				minZ = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double maxX = 0;
		
		public virtual double MaxX
		{
			get
			{
				return maxX;
			}
			set
			{
				maxX = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double maxY = 0;
		
		public virtual double MaxY
		{
			get
			{
				return maxY;
			}
			set
			{
				maxY = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double maxZ = 0;
		
		public virtual double MaxZ
		{
			get
			{
				return maxZ;
			}
			set
			{
				maxZ = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double offsetX = 0;
		
		public virtual double OffsetX
		{
			get
			{
				return offsetX;
			}
			set
			{
				offsetX = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double offsetY = 0;
		
		public virtual double OffsetY
		{
			get
			{
				return offsetY;
			}
			set
			{
				offsetY = value;
			}
		}
	
		/// <summary>
		/// ScaleX and ScaleY start at 0, not 1, so any value multiplied by them comes out as 0
		/// until they are set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double scaleX = 0;
		
		public virtual double ScaleX
		{
			get
			{
				return scaleX;
			}
			set
			{
				scaleX = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double scaleY = 0;
		
		public virtual double ScaleY
		{
			get
			{
				return scaleY;
			}
			set
			{
				scaleY = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double pivotX = 0;
		
		/// <summary>
		/// The pivot has three axes while offset and scale have only X and Y; each pivot value is
		/// stored as given and starts at 0.
		/// </summary>
		public virtual double PivotX
		{
			get
			{
				return pivotX;
			}
			set
			{
				pivotX = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double pivotY = 0;
		
		public virtual double PivotY
		{
			get
			{
				return pivotY;
			}
			set
			{
				pivotY = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double pivotZ = 0;
		
		public virtual double PivotZ
		{
			get
			{
				return pivotZ;
			}
			set
			{
				pivotZ = value;
			}
		}
	}
}
