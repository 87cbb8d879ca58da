/*
 * Holds one outline and nineteen numbers that are fixed when the object is built, plus a settable
 * Description and a settable Transform that both start out null. Each number is read back through
 * a virtual read-only Weight property that returns its field unchanged. The attributes on those
 * properties put them into groups. No member computes or checks anything, so the values come back
 * exactly as the constructor received them.
 */
using System.Diagnostics;
using ClosedXML;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using App.Curves;
using App.Contracts3;
using App.Settings2;
using Annotations3;

namespace App.Quoting
{
	public partial class PlainShape : EntityBase, IAnalysisRecord, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed, App.Contracts3.IDescribed
	{
        /// <summary>
        /// Assigned only in the constructor and never checked for null, so Outline returns whatever
        /// the caller passed, null included.
        /// </summary>
        private readonly INodeInfo _outline;

        /// <summary>
        /// Each weight is readonly and is copied directly from the constructor argument with the
        /// same number, so the numeric state cannot change after construction.
        /// </summary>
        private readonly double _weight1;
        private readonly double _weight2;
        private readonly double _weight3;
        private readonly double _weight4;
        private readonly double _weight5;
        private readonly double _weight6;
        private readonly double _weight7;
        private readonly double _weight8;
        private readonly double _weight9;
        private readonly double _weight10;
        private readonly double _weight11;
        private readonly double _weight12;
        private readonly double _weight13;
        private readonly double _weight14;
        private readonly double _weight15;
        private readonly double _weight16;
        private readonly double _weight17;
        private readonly double _weight18;
        private readonly double _weight19;

        /// <summary>
        /// The debugger hides this field from its variable view, so only the Description property
        /// shows there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description = null;

        /// <summary>
        /// This override keeps whatever string it is given, null included, with no validation.
        /// </summary>
        public override string Description {
            get => _description;
            set => _description = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisBase _transform = null;

        /// <summary>
        /// Unlike the weights, Transform can be changed after construction and is null until
        /// assigned, so code that reads it must allow for a missing transform.
        /// </summary>
        public virtual IAnalysisBase Transform
        {
            get => _transform;
            set => _transform = value;
        }

        public virtual INodeInfo Outline => _outline;

        /// <summary>
        /// The attribute layout is RangeEntry on 1, 18 and 19, and SettingProfile05 on 2, 3 and 12
        /// through 17. The rest sit in small groups. StyledShape's Factor properties use the same
        /// layout position for position.
        /// </summary>
        [RangeEntry]
        public virtual double Weight1 => _weight1;

        [SettingProfile05]
        public virtual double Weight2 => _weight2;

        [SettingProfile05]
        public virtual double Weight3 => _weight3;

        [QuadrantAttribute]
        public virtual double Weight4 => _weight4;

        [SettingProfile26]
        public virtual double Weight5 => _weight5;

        [SettingProfile26]
        public virtual double Weight6 => _weight6;

        [SixAttribute]
        public virtual double Weight7 => _weight7;

        [SettingProfile27]
        public virtual double Weight8 => _weight8;

        [SettingProfile27]
        public virtual double Weight9 => _weight9;

        [SettingProfile27]
        public virtual double Weight10 => _weight10;

        [SettingProfile27]
        public virtual double Weight11 => _weight11;

        [SettingProfile05]
        public virtual double Weight12 => _weight12;

        [SettingProfile05]
        public virtual double Weight13 => _weight13;

        [SettingProfile05]
        public virtual double Weight14 => _weight14;

        [SettingProfile05]
        public virtual double Weight15 => _weight15;

        [SettingProfile05]
        public virtual double Weight16 => _weight16;

        [SettingProfile05]
        public virtual double Weight17 => _weight17;

        [RangeEntry]
        public virtual double Weight18 => _weight18;

        [RangeEntry]
        public virtual double Weight19 => _weight19;

        /// <summary>
        /// Arguments bind by position only. Because all nineteen weights are doubles, swapping two
        /// of them still compiles and silently stores each value under the wrong property.
        /// </summary>
        public PlainShape(INodeInfo outline, double weight1, double weight2, double weight3, double weight4, double weight5, double weight6, double weight7, double weight8, double weight9, double weight10, double weight11, double weight12, double weight13, double weight14, double weight15, double weight16, double weight17, double weight18, double weight19)
		{
			_outline = outline;
			_weight1 = weight1;
			_weight2 = weight2;
			_weight3 = weight3;
			_weight4 = weight4;
			_weight5 = weight5;
			_weight6 = weight6;
			_weight7 = weight7;
			_weight8 = weight8;
			_weight9 = weight9;
			_weight10 = weight10;
			_weight11 = weight11;
			_weight12 = weight12;
			_weight13 = weight13;
			_weight14 = weight14;
			_weight15 = weight15;
			_weight16 = weight16;
			_weight17 = weight17;
			_weight18 = weight18;
			_weight19 = weight19;
		}
	}
}
