/*
 * Holds one sensor reading: a scalar minimum and average, lower and upper bounds, calibration and
 * drift vectors, the sensor item, a callback list of tag records, a quality style, and stale and
 * valid flags. Values are stored as given. Nothing here checks that Minimum or Lower lie below
 * Average or Upper, or that IsStale and IsValid agree.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class SensorReading : DataEntityBase, IEntityCollection<TagRecord>, IDescribed, IIdentified, IPersistable
	{
		/// <summary>
		/// Starts at 0, which cannot be told apart from a real minimum of zero.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _minimum = 0d;

		public virtual double Minimum { get => _minimum; set => _minimum = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _lower = new Geometry.Shapes.Vector3();

		[ValueSet02]
		public virtual Geometry.Shapes.Vector3 Lower { get => _lower; set => _lower = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _upper = new Geometry.Shapes.Vector3();

		[ValueSet15]
		public virtual Geometry.Shapes.Vector3 Upper { get => _upper; set => _upper = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _average = 0d;

		public virtual double Average { get => _average; set => _average = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _calibration = new Geometry.Shapes.Vector3();

		[ValueSet02]
		public virtual Geometry.Shapes.Vector3 Calibration { get => _calibration; set => _calibration = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Shapes.Vector3 _drift = new Geometry.Shapes.Vector3();

		[ValueSet15]
		public virtual Geometry.Shapes.Vector3 Drift { get => _drift; set => _drift = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelledItem _sensor;

		public virtual LabelledItem Sensor { get => _sensor; set => _sensor = value; }

		/// <summary>
		/// Empty at construction, so callers can add tag records straight away.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModelBases.ObservableList<TagRecord> _callbacks = new ModelBases.ObservableList<TagRecord>();

		public virtual ModelBases.ObservableList<TagRecord> Callbacks { get => _callbacks; set => _callbacks = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LineStyle _quality = LineStyle.Default;

		public virtual LineStyle Quality { get => _quality; set => _quality = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isStale = false;

		public virtual bool IsStale { get => _isStale; set => _isStale = value; }

		/// <summary>
		/// Unlike the other flags in these classes, this one starts true, so a new reading counts
		/// as valid until something sets it false.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isValid = true;

		public virtual bool IsValid { get => _isValid; set => _isValid = value; }
	}
}
