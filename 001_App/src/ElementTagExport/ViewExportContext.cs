/*
 * Holds the state of one view for export on top of Table: the source id, the view, scale, element
 * links, view bounds and geometry. Many properties are aliases of inherited members (Left, Header,
 * Footer, Border, Cells, Rows, IsVisible) or of local fields. Aliases share storage, so writing
 * through any name changes the value read through all the others.
 */
using System.Diagnostics;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using UnitsNet;
using UnitsNet.Units;

using Diagram.Model;
using Geometry;

namespace ElementTagExport
{
	public	partial	class	ViewExportContext  : Table
	{
		/// <summary>
		/// Stays at -1 until a caller assigns it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		long						sourceId		=	-1 ;
		public		virtual	long				SourceId { get { return	sourceId;	} set { sourceId		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		View						activeView		=	null ;
		public		virtual	View				ActiveView { get { return	activeView;	} set { activeView		=	value ; } }
		
		/// <summary>The active view and the view plane (Left) under the names callers use.</summary>
		public		virtual	View				View { get { return	ActiveView;	} set { ActiveView		=	value ; } }
		public		virtual	Pose				WorkPlane { get { return	Left;	} set { Left		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		int							scale		=	1 ;
		public		virtual	int					Scale { get { return	scale;	} set { scale		=	value ; } }
		
		/// <summary>
		/// Starts empty. Reading an id that was never added through the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		Dictionary<long, List<long>>				elementLinks		=	new	Dictionary<long, List<long>>() ;
		public		virtual	Dictionary<long, List<long>>		ElementLinks { get { return	elementLinks;	} set { elementLinks		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		XYZ							origin		=	null ;
		public		virtual	XYZ					Origin6 { get { return	origin;	} set { origin		=	value ; } }
		
		/// <summary>
		/// Faces and Boundaries start null, unlike the other collections, so a caller must assign a
		/// list before adding to it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<BoundingBox>					faces		=	null ;
		public		virtual	List<BoundingBox>			Faces { get { return	faces;	} set { faces		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<BoundingBox>					boundaries		=	null ;
		public		virtual	List<BoundingBox>			Boundaries { get { return	boundaries;	} set { boundaries		=	value ; } }
		
		/// <summary>
		/// MinimumX, MaximumX and Height start as NaN. Every comparison with NaN is false and any
		/// arithmetic on it gives NaN, so reading these before they are set gives no usable result.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		double						minimumX		=	double.NaN ;
		public		virtual	double				MinimumX { get { return	minimumX;	} set { minimumX		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		double						maximumX		=	double.NaN ;
		public		virtual	double				MaximumX { get { return	maximumX;	} set { maximumX		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		double						height		=	double.NaN ;
		public		virtual	double				Height { get { return	height;	} set { height		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		Solid						geometry		=	null ;
		public		virtual	Solid				Geometry { get { return	geometry;	} set { geometry		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		BoundingBox							outline		=	null ;
		public		virtual	BoundingBox					Outline { get { return	outline;	} set { outline		=	value ; } }

		// The names the tag placement callers give the members that CreateViewState fills: the
		// view's right, up and depth directions (Header, Footer, Border), its plane (Left), the
		// point temporary tags are placed at (Origin6), the crop polygons (Cells) and the outline
		// boxes (Rows).
		public		virtual	Vector3				RightDirection { get { return	Header;	} set { Header		=	value ; } }
		/// <summary>
		/// Setting ViewDirection or Direction writes the same Border value, so the two always read
		/// alike.
		/// </summary>
		public		virtual	Vector3				UpDirection { get { return	Footer;	} set { Footer		=	value ; } }
		public		virtual	Vector3				ViewDirection { get { return	Border;	} set { Border		=	value ; } }
		public		virtual	Vector3				Direction { get { return	Border;	} set { Border		=	value ; } }
		/// <summary>
		/// BasePose, Frame, ViewPlane, ViewPose and WorkPlane all read and write Left.
		/// </summary>
		public		virtual	Pose				BasePose { get { return	Left;	} set { Left		=	value ; } }
		public		virtual	Pose				Frame { get { return	Left;	} set { Left		=	value ; } }
		public		virtual	Pose				ViewPlane { get { return	Left;	} set { Left		=	value ; } }
		public		virtual	Pose				ViewPose { get { return	Left;	} set { Left		=	value ; } }
		/// <summary>
		/// Reads the origin field directly, while Origin6 is virtual. A subclass that overrides
		/// Origin6 would therefore not change what TagPoint returns.
		/// </summary>
		public		virtual	XYZ					TagPoint { get { return	origin;	} set { origin		=	value ; } }
		/// <summary>
		/// Regions and PlacementRegions both return the same Cells list.
		/// </summary>
		public		virtual	List<Polyline>		Regions { get { return	Cells;	} set { Cells		=	value ; } }
		public		virtual	List<Polyline>		PlacementRegions { get { return	Cells;	} set { Cells		=	value ; } }
		public		virtual	List<BoundingBox>	Boxes { get { return	Rows;	} set { Rows		=	value ; } }
		// The room and space tag placement tests the head against the node's box instead of the
		// room in section views (IsVisible, set for a ViewSection by CreateViewState).
		public		virtual	bool				UseBoundingBoxes { get { return	IsVisible;	} set { IsVisible		=	value ; } }
	}
}
