/*
 * Links an entrance node to an exit pair group. Both start null, and the class adds no interfaces
 * beyond its DataEntityBase base.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class RouteMap : DataEntityBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private RouteNode _entrance = null;

		public virtual RouteNode Entrance { get => _entrance; set => _entrance = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.PairGroup _exit = null;

		public virtual Geometry.Shapes.PairGroup Exit { get => _exit; set => _exit = value; }
	}
}
