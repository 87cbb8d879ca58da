/*
 * Holds one outline and nineteen numbers that are fixed at construction, each exposed through a
 * virtual read-only Factor property. Four members can be set afterwards: Description, Transform,
 * Style and LineStyle. Style starts at RecordKind.Record0 and LineStyle at
 * RecordPriority.Priority0, while Description and Transform start at null. The attribute groups on
 * the Factor properties match PlainShape's Weight properties one for one. The main differences
 * from PlainShape are these two style members and the added IAnalysisSettings interface.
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
	public partial class StyledShape : EntityBase, IAnalysisSettings, IAnalysisRecord, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed, App.Contracts3.IDescribed
	{
        /// <summary>
        /// Assigned only in the constructor and never checked for null, so Outline returns exactly
        /// what the caller supplied.
        /// </summary>
        private readonly INodeInfo _outline;

        /// <summary>
        /// The nineteen factors are readonly copies of the constructor arguments with the same
        /// number, so they cannot change once the object exists.
        /// </summary>
        private readonly double _factor1;

        private readonly double _factor2;

        private readonly double _factor3;

        private readonly double _factor4;

        private readonly double _factor5;

        private readonly double _factor6;

        private readonly double _factor7;

        private readonly double _factor8;

        private readonly double _factor9;

        private readonly double _factor10;

        private readonly double _factor11;

        private readonly double _factor12;

        private readonly double _factor13;

        private readonly double _factor14;

        private readonly double _factor15;

        private readonly double _factor16;

        private readonly double _factor17;

        private readonly double _factor18;

        private readonly double _factor19;

        /// <summary>
        /// The debugger hides this field, so the Description property is the only place its value
        /// appears while debugging.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description = null;

        public override string Description {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// Not a constructor parameter, so a new instance reports Record0 until a caller assigns a
        /// different kind.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecordKind _style = RecordKind.Record0;

        public virtual RecordKind Style {
            get => _style;
            set => _style = value;
        }

        /// <summary>
        /// Also left out of the constructor. It stays at Priority0 unless set, and it can be
        /// changed independently of Style.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecordPriority _lineStyle = RecordPriority.Priority0;

        public virtual RecordPriority LineStyle {
            get => _lineStyle;
            set => _lineStyle = value;
        }

        /// <summary>
        /// Null by default and freely replaceable, so code that reads Transform must handle an
        /// instance where it was never set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisBase _transform = null;

        public virtual IAnalysisBase Transform {
            get => _transform;
            set => _transform = value;
        }

        public virtual INodeInfo Outline => _outline;

        /// <summary>
        /// The Factor getters return their fields directly. Factor1, Factor18 and Factor19 carry
        /// RangeEntry, Factors 2, 3 and 12 through 17 carry SettingProfile05, and the others form
        /// smaller groups.
        /// </summary>
        [RangeEntry]
        public virtual double Factor1 => _factor1;

        [SettingProfile05]
        public virtual double Factor2 => _factor2;

        [SettingProfile05]
        public virtual double Factor3 => _factor3;

        [QuadrantAttribute]
        public virtual double Factor4 => _factor4;

        [SettingProfile26]
        public virtual double Factor5 => _factor5;

        [SettingProfile26]
        public virtual double Factor6 => _factor6;

        [SixAttribute]
        public virtual double Factor7 => _factor7;

        [SettingProfile27]
        public virtual double Factor8 => _factor8;

        [SettingProfile27]
        public virtual double Factor9 => _factor9;

        [SettingProfile27]
        public virtual double Factor10 => _factor10;

        [SettingProfile27]
        public virtual double Factor11 => _factor11;

        [SettingProfile05]
        public virtual double Factor12 => _factor12;

        [SettingProfile05]
        public virtual double Factor13 => _factor13;

        [SettingProfile05]
        public virtual double Factor14 => _factor14;

        [SettingProfile05]
        public virtual double Factor15 => _factor15;

        [SettingProfile05]
        public virtual double Factor16 => _factor16;

        [SettingProfile05]
        public virtual double Factor17 => _factor17;

        [RangeEntry]
        public virtual double Factor18 => _factor18;

        [RangeEntry]
        public virtual double Factor19 => _factor19;

        /// <summary>
        /// Binds nineteen doubles purely by position, so a swapped pair still compiles. The four
        /// settable members are not parameters, so callers must assign them after construction if
        /// the defaults do not fit.
        /// </summary>
        public StyledShape(INodeInfo outline, double factor1, double factor2, double factor3, double factor4, double factor5, double factor6, double factor7, double factor8, double factor9, double factor10, double factor11, double factor12, double factor13, double factor14, double factor15, double factor16, double factor17, double factor18, double factor19)
		{
			_outline = outline;
			_factor1 = factor1;
			_factor2 = factor2;
			_factor3 = factor3;
			_factor4 = factor4;
			_factor5 = factor5;
			_factor6 = factor6;
			_factor7 = factor7;
			_factor8 = factor8;
			_factor9 = factor9;
			_factor10 = factor10;
			_factor11 = factor11;
			_factor12 = factor12;
			_factor13 = factor13;
			_factor14 = factor14;
			_factor15 = factor15;
			_factor16 = factor16;
			_factor17 = factor17;
			_factor18 = factor18;
			_factor19 = factor19;
		}
	}
}
