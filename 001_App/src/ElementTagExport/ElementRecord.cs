/*
 * Adds per-element data to ShapeGroup: a level id, a name, two offsets, vector lists, a priority
 * and a set of referenced element keys. Each property is a plain get and set over its own backing
 * field, except RotatedBoundingBox, which reads and writes the inherited Pivot.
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
	public	partial	class	ElementRecord  : Diagram.Model.ShapeGroup
	{
		/// <summary>
		/// The attribute hides the backing fields from the debugger's variable view, so only the
		/// properties are shown.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		ElementId					levelId		=	null ;
		public		virtual	ElementId			LevelId { get { return	levelId;	} set { levelId		=	value ; } }
		
		/// <summary>
		/// Text010() is called once for each new instance, when the object is built.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		string						name		=	Resources.StringTable.Text010 ( ) ;
		public		virtual	string				Name6 { get { return	name;	} set { name		=	value ; } }
		
		/// <summary>
		/// Both offsets stay at -1 until a caller assigns them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		double						startOffset		=	-1d ;
		public		virtual	double				StartOffset { get { return	startOffset;	} set { startOffset		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		double						endOffset		=	-1d ;
		public		virtual	double				EndOffset { get { return	endOffset;	} set { endOffset		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		Vector3D							parent		=	null ;
		public		virtual	Vector3D					Parent2 { get { return	parent;	} set { parent		=	value ; } }
		
		/// <summary>
		/// Each instance starts with its own empty lists, but the setters accept any list,
		/// including null or one shared with another record.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<Vector3D>					children		=	new	List<Vector3D>() ;
		public		virtual	List<Vector3D>			Children3 { get { return	children;	} set { children		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<Vector3D>					dependents		=	new	List<Vector3D>() ;
		public		virtual	List<Vector3D>			Dependents { get { return	dependents;	} set { dependents		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		int							priority		=	0 ;
		public		virtual	int					Priority { get { return	priority;	} set { priority		=	value ; } }
		
		/// <summary>
		/// Keys that compare equal under ElementKey's equality are stored only once, so adding a
		/// duplicate leaves the set unchanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		HashSet<ElementKey>					referencedElements		=	new	HashSet<ElementKey>() ;
		public		virtual	HashSet<ElementKey>			ReferencedElements { get { return	referencedElements;	} set { referencedElements		=	value ; } }
		// The tag copies read the element's exported 2-D box (Pivot, set by BuildElementResults) as RotatedBoundingBox.
		public		virtual	BoundingBox			RotatedBoundingBox { get { return	Pivot;	} set { Pivot		=	value ; } }
	}
}
