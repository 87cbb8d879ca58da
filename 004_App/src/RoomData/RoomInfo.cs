/*
 * Gathers the data for one Revit room: the room object, its name and number, its level, a list of
 * boundary points and a list of element ids.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace RoomData
{
	public class RoomInfo
	{
		public virtual Room Room
		{
			get;
			set;
		}

		public virtual string RoomName
		{
			get;
			set;
		}

		public virtual string RoomNumber
		{
			get;
			set;
		}

		public virtual Autodesk.Revit.DB.Level Level
		{
			get;
			set;
		}

		public virtual List<XYZ> BoundaryPoints
		{
			get;
			set;
		}

		public virtual List<ElementId> ElementIds
		{
			get;
			set;
		}

		/// <summary>
		/// The references start null, but both lists start empty, so callers can add points and ids
		/// without creating the lists first.
		/// </summary>
		public RoomInfo()
		{
			Room = null;
			RoomName = null;
			RoomNumber = null;
			Level = null;
			BoundaryPoints = new List<XYZ>();
			ElementIds = new List<ElementId>();
		}
	}
}
