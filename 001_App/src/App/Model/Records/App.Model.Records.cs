#pragma warning disable CS1591

namespace App.Model.Records
{
    public partial class MeasurementRecord
        : App.Contracts3.EntityBase,
            ICurve,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            App.Graph2.Element2,
            App.Contracts3.Attribute2,
            App.Graph2.IStrength
    {
        /// <summary>
        /// Alpha, Beta, Gamma and Delta are independent doubles: setting one leaves the others
        /// untouched, and any double, including NaN, is kept as given.
        /// </summary>
        public virtual double Alpha { get => _alpha; set => _alpha = value; }

        public virtual double Beta { get => _beta; set => _beta = value; }

        public virtual double Gamma { get => _gamma; set => _gamma = value; }

        public virtual double Delta { get => _delta; set => _delta = value; }

        /// <summary>
        /// Title keeps whatever reference is assigned, null included; only its starting value comes
        /// from the string table.
        /// </summary>
        public virtual string Title { get => _title; set => _title = value; }

        /// <summary>
        /// Status starts at CurveMode.Default. Any value of the enum's underlying type can be
        /// stored, even one with no named member.
        /// </summary>
        public virtual CurveMode Status { get => _status; set => _status = value; }

        public virtual double Epsilon { get => _epsilon; set => _epsilon = value; }

        public virtual double Zeta { get => _zeta; set => _zeta = value; }

        /// <summary>
        /// Mode14 is typed GaugeRole, not CurveMode, so it is set separately from Status; it starts
        /// at GaugeRole.Default.
        /// </summary>
        public virtual GaugeRole Mode14 { get => _mode14; set => _mode14 = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _alpha = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _beta = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _gamma = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _delta = 0;

        /// <summary>
        /// Text010() runs in the field initializer, so it is called once for every
        /// MeasurementRecord created, before any constructor body runs.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _title = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CurveMode _status = CurveMode.Default;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _epsilon = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _zeta = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GaugeRole _mode14 = GaugeRole.Default;
    }

    public partial class ExtendedRecord
        : App.Contracts3.EntityBase,
            ICurve,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            App.Graph2.Element2,
            App.Contracts3.Attribute2,
            App.Graph2.IStrength
    {
        /// <summary>
        /// ExtendedRecord shares no fields with MeasurementRecord. It holds sixteen independent
        /// doubles plus Label6, Phase and Flag, each stored exactly as assigned.
        /// </summary>
        public virtual double Eta { get => _eta; set => _eta = value; }

        public virtual double Theta { get => _theta; set => _theta = value; }

        public virtual double Iota { get => _iota; set => _iota = value; }

        public virtual double Kappa { get => _kappa; set => _kappa = value; }

        /// <summary>
        /// Label6 gets its starting text from the same per-instance Text010() call as
        /// MeasurementRecord.Title; after that it is a plain reference that may be set to null.
        /// </summary>
        public virtual string Label6 { get => _label6; set => _label6 = value; }

        /// <summary>
        /// Phase uses the same CurveMode enum as MeasurementRecord.Status and likewise starts at
        /// CurveMode.Default.
        /// </summary>
        public virtual CurveMode Phase { get => _phase; set => _phase = value; }

        public virtual double Lambda { get => _lambda; set => _lambda = value; }

        public virtual double Mu { get => _mu; set => _mu = value; }

        public virtual double Nu { get => _nu; set => _nu = value; }

        public virtual double Xi { get => _xi; set => _xi = value; }

        public virtual double Omicron { get => _omicron; set => _omicron = value; }

        public virtual double Pi { get => _pi; set => _pi = value; }

        public virtual double Rho { get => _rho; set => _rho = value; }

        public virtual double Sigma { get => _sigma; set => _sigma = value; }

        public virtual double Tau { get => _tau; set => _tau = value; }

        public virtual double Upsilon { get => _upsilon; set => _upsilon = value; }

        public virtual double Phi { get => _phi; set => _phi = value; }

        public virtual double Chi { get => _chi; set => _chi = value; }

        /// <summary>
        /// Flag is the only bool in either record and starts false.
        /// </summary>
        public virtual bool Flag { get => _flag; set => _flag = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _eta = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _theta = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _iota = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _kappa = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _label6 = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CurveMode _phase = CurveMode.Default;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _lambda = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _mu = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _nu = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _xi = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _omicron = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _pi = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _rho = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _sigma = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _tau = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _upsilon = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _phi = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _chi = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _flag = false;
    }
}
