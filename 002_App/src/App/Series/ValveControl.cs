/*
 * Holds a valve's control data: a controller item, a position style, an open flag, a setpoint
 * vector and a driver pair group. It implements IPersistable but no entity collection, unlike most
 * classes here.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class ValveControl : DataEntityBase, IPersistable, IDescribed, IIdentified
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _controller;

		public virtual LabelledItem Controller { get => _controller; set => _controller = value; }

		/// <summary>
		/// Has no initializer, so Position starts at the type's default value, not at
		/// LineStyle.Default.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _position;

		public virtual LineStyle Position { get => _position; set => _position = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isOpen;

		public virtual bool IsOpen { get => _isOpen; set => _isOpen = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _setpoint = new Geometry.Shapes.Vector3();

		[ValueSet24]
		public virtual Geometry.Shapes.Vector3 Setpoint { get => _setpoint; set => _setpoint = value; }

		/// <summary>
		/// Null until assigned.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.PairGroup _driver = null;

		public virtual Geometry.Shapes.PairGroup Driver { get => _driver; set => _driver = value; }
	}
}
